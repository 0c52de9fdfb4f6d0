/*
 * Prints the sprite bytes column by column from the left, each column top to bottom, after the
 * label and size header.
 */
using System.Text;

namespace DevX85
{
	public class NormalVExporter : Exporter
	{
		public override exportKey getKey()
		{
			return exportKey.EX_NORMALV;
		}
		public override string ToString()
		{
			return "Po sloupcích zleva";
		}
		public override string export(Sprite sprite)
		{
			s = sprite;
			StringBuilder sb=new StringBuilder("");
			exLabel(sb);
			exWidthHeight(sb);
			byte[] data;
			getDataV(ref s.data,out data);
			int linecount = s.height;
			// Line length follows the height, so a column of up to 20 rows fills exactly one line.
			if (linecount>20) linecount = 20;
			int nb = 0;
			for (int i=0; i<data.Length; i++)
			{
				if (nb==0) {sb.AppendLine();sb.Append(" db ");}
				sb.AppendFormat("0{0:X2}H",data[i]);
				nb++;
				if (nb<linecount && i<data.Length-1) sb.Append(",");
				else nb=0;
			}
			sb.AppendLine();
			return sb.ToString();
		}
	}
}
