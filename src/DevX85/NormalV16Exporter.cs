using System.Text;

namespace DevX85
{
	public class NormalV16Exporter : Exporter
	{
		public override exportKey getKey()
		{
			return exportKey.EX_NORMALV16;
		}
		public override string ToString()
		{
			return "Sloupce, 16 řádků";
		}
		public override string export(Sprite sprite)
		{
			s = sprite;
			StringBuilder sb=new StringBuilder("");
			exLabel(sb);
			exWidthHeight(sb);
			byte[] data;
			getDataV(ref s.data,out data);
			
			// Only the height decides, since each column is cut into strips 16 rows tall.
			if (s.height % 16 != 0)
			{
				sb.AppendLine(" ; height must be 16 multiple");
				return sb.ToString();
			}
			int linecount = s.height;
			if (linecount>16) linecount = 16;
			int nb = 0;
			for (int i=0; i<data.Length; i++)
			{
				if (nb==0) {sb.AppendLine();sb.Append(" db ");}
				// Regroups column data into strips 16 rows tall; (i/16)*height runs a whole array
				// length further for each strip, which the modulo takes off again.
				int y = (i % 16) + ((i/16)*s.height) + ((i/(16*s.width))*16);
				y = y % data.Length;
				sb.AppendFormat("0{0:X2}H",data[y]);
				nb++;
				if (nb<linecount && i<data.Length-1) sb.Append(",");
				else nb=0;
			}
			sb.AppendLine();
			return sb.ToString();
		}
	}
}
