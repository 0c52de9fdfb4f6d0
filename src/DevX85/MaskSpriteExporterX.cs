/*
 * Prints all mask bytes and then all data bytes under one label, rows taken bottom-up, each left
 * to right.
 */
using System.Text;

namespace DevX85
{
	public class MaskSpriteExporterX : Exporter
	{
		public override exportKey getKey()
		{
			return exportKey.EX_MASKSPRITEX;
		}
				public override string ToString()
		{
			return "Maska/sprite, ze spoda";
		}

		public override string export(Sprite sprite)
		{
			s = sprite;
			StringBuilder sb=new StringBuilder("");
			StringBuilder sb2=new StringBuilder("");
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
				if (nb==0) {sb.AppendLine();sb.Append(" db ");sb2.AppendLine();sb2.Append(" db ");}
				
				// With width 4 and height 3, i=5 gives 1+(3-1-1)*4 = 5, so the second output row
				// is the middle source row.
				int xx = (i%sprite.width) + ((sprite.height-1-(i/sprite.width))*sprite.width);
				
				sb.AppendFormat("0{0:X2}H",(mask[xx]|(s.mode==Sprite.MODE6?0xc0:0)));
				sb2.AppendFormat("0{0:X2}H",data[xx]);
				nb++;
				if (nb<linecount && i<data.Length-1) {sb.Append(",");sb2.Append(",");}
				else nb=0;
			}
			// All mask lines come first; the data lines follow with no label of their own.
			sb.Append(sb2);
			sb.AppendLine();
			return sb.ToString();
		}

	}
}
