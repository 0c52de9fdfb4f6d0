/*
 * Prints mask,data byte pairs with rows taken bottom-up, each row left to right.
 */
using System.Text;

namespace DevX85
{
	public class MaskBottomExporter:Exporter
	{
		public override exportKey getKey()
		{
			return exportKey.EX_MASKFROMBOTTOM;
		}
				public override string ToString()
		{
			return "S maskou, zleva nahoru";
		}

		public override string export(Sprite sprite)
		{
			s = sprite;
			StringBuilder sb=new StringBuilder("");
			exLabel(sb);
			exWidthHeight(sb);
			byte[] data;
			getData(ref s.data,out data);
			byte[] mask;
			getMaskedData(ref s.mask,out mask);
			int linecount=s.width;
			if (linecount>10) linecount=10;
			int nb = 0;
			for (int i=0; i<data.Length; i++)
			{
				if (nb==0) {sb.AppendLine();sb.Append(" db ");}
				// Maps the output index to its source: with width 4 and height 3, i=0 gives
				// z=(3-0-1)*4+0 = 8, the first byte of the last row.
				int z=((s.height-i/s.width-1)*s.width)+(i%s.width);
				// In MODE6 the mask byte gets its top two bits set.
				sb.AppendFormat("0{0:X2}H,0{1:X2}H",(mask[z]|(s.mode==Sprite.MODE6?0xc0:0)),data[z]);
				nb++;
				if (nb<linecount && i<data.Length-1) sb.Append(",");
				else nb=0;
			}
			sb.AppendLine();
			return sb.ToString();
		}

	}
}
