/*
 * Prints the sprite bytes row-major, top row first, as plain db lines after the label and size
 * header.
 */
using System.Text;

namespace DevX85
{
	public class NormalExporter : Exporter
	{
		public override exportKey getKey()
		{
			return exportKey.EX_NORMAL;
		}
				public override string ToString()
		{
			return "Bez masky, zleva dolů";
		}

		public override string export(Sprite sprite)
		{
			s = sprite;
			StringBuilder sb=new StringBuilder("");
			exLabel(sb);
			exWidthHeight(sb);
			byte[] data;
			getData(ref s.data,out data);
			int linecount = s.width;
			// Each line holds at most width bytes, capped at 20, so a sprite up to 20 bytes wide
			// gets one row per line.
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
