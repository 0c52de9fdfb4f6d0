/*
 * Writes only the sprite's label and an empty line, with no size header and no bytes.
 */
using System.Text;
namespace DevX85
{
	public class NoneExporter:Exporter
	{
		public override Exporter.exportKey getKey()
		{
			return Exporter.exportKey.EX_NONE;
		}
		public override string ToString()
		{
			return "Neexportovat";
		}
		public override string export(Sprite sprite)
		{
			s = sprite;
			StringBuilder sb=new StringBuilder("");
			exLabel(sb);
			sb.AppendLine();
			return sb.ToString();
			
		}

	}
}
