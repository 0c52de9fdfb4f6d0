/*
 * Prints the whole mask and then the whole sprite data under one label, both row-major from the
 * top.
 */
using System.Text;

namespace DevX85
{
	public class MaskSpriteExporter : Exporter
	{
		public override exportKey getKey()
		{
			return exportKey.EX_MASKSPRITE;
		}
				public override string ToString()
		{
			return "Maska, pak sprite";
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
				// Both builders break lines at the same points, so mask line n and data line n
				// cover the same bytes.
				if (nb==0) {sb.AppendLine();sb.Append(" db ");sb2.AppendLine();sb2.Append(" db ");}
				sb.AppendFormat("0{0:X2}H",(mask[i]|(s.mode==Sprite.MODE6?0xc0:0)));
				sb2.AppendFormat("0{0:X2}H",data[i]);
				nb++;
				if (nb<linecount && i<data.Length-1) {sb.Append(",");sb2.Append(",");}
				else nb=0;
			}
			// The data lines follow the mask lines directly, with no label between them.
			sb.Append(sb2);
			sb.AppendLine();
			return sb.ToString();
		}

	}
}
