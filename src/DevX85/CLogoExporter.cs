/*
 * Emits a 48-column logo as blocks of 8 stacked bytes, each tagged with a screen address, visited
 * in a square spiral from the middle outwards. export copies the sprite into dd with 64 empty rows
 * above and below, sets ms and walks the spiral. exblock reads both fields, skips off-buffer or
 * all-zero blocks, and appends two address bytes plus the 8 data bytes.
 */
using System.IO;
using System.Text;

namespace DevX85
{
	public class CLogoExporter : Exporter
	{
		byte[,] dd;
		MemoryStream ms;
		public override exportKey getKey()
		{
			return exportKey.EX_CLOGO;
		}
		public override string ToString()
		{
			return "Logo (ze středu)";
		}
		
		private void exblock(int x, int y)
		{
			if (x<0 || y<0 || x>47 || y>383) return;
			bool empty = true;
			for (int i=0;i<8;i++) empty = empty && (dd[x,y+i] == 0);
			if (empty) return;
			// Taking off the 64 padding rows gives the sprite row, and rows are 64 bytes apart.
			// For the centre block (24,192), row 128 gives 0xC000+24+8192 = 0xE018, high byte
			// first.
			int pos = 0xc000 + x + ((y-64)*64);
			ms.WriteByte((byte)(pos/256));
			ms.WriteByte((byte)(pos&255));
			for (int i=0;i<8;i++)ms.WriteByte(dd[x,y+i]);
		}
		
		public override string export(Sprite sprite)
		{
			s = sprite;
			dd = new byte[48,384];
			StringBuilder sb=new StringBuilder("");
			exLabel(sb);
			
			for (int x=0;x<48;x++)
			for (int y=0;y<256;y++)
			dd[x,y+64] = s.data[x,y];
			
			ms = new MemoryStream();
			int cx = 24;
			int cy = 192;
			int arm = 1;
			exblock(cx,cy);
			// cy starts at 192 and moves in steps of 8, so blocks stay aligned to 8 rows;
			// positions past the edges are dropped inside exblock.
			while (cx>=0 && cy>=0 && cx<48 && cy<384)
			{
				for (int i=0;i<arm;i++) exblock(--cx,cy);
				for (int i=0;i<arm;i++) exblock(cx,cy-=8);
				arm++;
				for (int i=0;i<arm;i++) exblock(++cx,cy);
				for (int i=0;i<arm;i++) exblock(cx,cy+=8);
				arm++;
			}
			
			byte[] data = ms.ToArray();
            sb.AppendLine();
            sb.AppendFormat("        ; Původně {0} B, po komprimaci {1} B", s.width*s.height, ms.Length);
            sb.AppendLine();
            sb.AppendFormat("        ; Ušetřeno: {0} B (stlačeno na {1}%)", (s.width*s.height-ms.Length), 100-((s.width*s.height-ms.Length)*100/s.width/s.height));
            sb.AppendLine();
			int linecount = s.width;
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
