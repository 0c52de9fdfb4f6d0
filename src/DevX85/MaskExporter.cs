/*
 * Prints mask,data byte pairs in row-major order, top row first.
 */
using System.Text;

namespace DevX85
{
	public class MaskExporter:Exporter
	{
		public override exportKey getKey()
		{
			return exportKey.EX_MASK;
		}
				public override string ToString()
		{
			return "S maskou, zleva dolů";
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
			// Each entry is two bytes, so ten entries keep lines at twenty bytes, like the plain
			// exporters.
			if (linecount>10) linecount=10;
			int nb = 0;
			for (int i=0; i<data.Length; i++)
			{
				if (nb==0) {sb.AppendLine();sb.Append(" db ");}
				// MODE6 masks get 0xC0 ORed in; data bytes are printed unchanged.
				sb.AppendFormat("0{0:X2}H,0{1:X2}H",(mask[i]|(s.mode==Sprite.MODE6?0xc0:0)),data[i]);
				nb++;
				if (nb<linecount && i<data.Length-1) sb.Append(",");
				else nb=0;
			}
			sb.AppendLine();
			return sb.ToString();
		}

	}
}
