/*
 * Prints each column with its rows interleaved in steps of four, padding the height up to a
 * multiple of four with zeros.
 */
using System.Text;

namespace DevX85
{
	public class V4Exporter : Exporter
	{
		public override exportKey getKey()
		{
			return exportKey.EX_V4EXPORTER;
		}
		public override string ToString()
		{
			return "Vertikálně, ob 4";
		}
		public override string export(Sprite sprite)
		{
			s = sprite;
			StringBuilder sb=new StringBuilder("");
			exLabel(sb);
			exWidthHeight(sb);
			byte[] sprdata;
			getDataV(ref s.data,out sprdata);
			int nb = 0;
			
			// Rounds up to a multiple of four: 6 becomes 8, and 8 stays 8.
			int paddedHeight = (sprite.height + 3) & 0xfffffc;
			int linecount = paddedHeight;
			
			if (linecount > 20) linecount = 20;
			
			for (int i=0; i<s.width*paddedHeight; i++)
			{
				int val=0;
				// Height 6 pads to 8 and gives rows 0,4,1,5,2,pad,3,pad in each column; pad
				// positions print as 0.
				int xx = (i*4)%paddedHeight+(i*4/paddedHeight)%4;
				if (xx<sprite.height) val = sprdata[xx+(i/paddedHeight)*sprite.height];
				
				if (nb==0) {sb.AppendLine();sb.Append(" db ");}
				sb.AppendFormat("0{0:X2}H",val);
				nb++;
				if (nb<linecount && i<(s.width*paddedHeight)-1) sb.Append(",");
				else nb=0;
			}
			sb.AppendLine();
			return sb.ToString();
		}
	}
}
