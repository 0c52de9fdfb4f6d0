/*
 * Emits a 48-column logo as runs of 8 stacked bytes, each tagged with an address. export copies
 * the sprite into a scratch buffer and scans it row by row. From each byte whose low six bits are
 * nonzero, it writes blocks down the column and clears what it sends, so the scan doesn't send it
 * again.
 */
using System.IO;
using System.Text;

namespace DevX85
{
	public class LogoExporter : Exporter
	{
		public override exportKey getKey()
		{
			return exportKey.EX_LOGO;
		}
		public override string ToString()
		{
			return "Logo (VBG)";
		}
		public override string export(Sprite sprite)
		{
			s = sprite;
			StringBuilder sb=new StringBuilder("");
			exLabel(sb);

			byte[,] dd = new byte[0x30,256];
			for (int xx=0; xx<0x30; xx++)
			for (int yy=0; yy<256; yy++)
			{
				dd[xx,yy] = s.data[xx,yy];
			}

			MemoryStream ms = new MemoryStream();
            
            for (int ye = 0; ye < s.height; ye++)
            {
                for (int xe = 0; xe < s.width; xe++)
                {
                    int xd = xe;
                    int yd = ye;
                    // A run starts only where the low six bits are nonzero, and continues down
                    // while the next block's top byte has them too. Bytes with only the upper bits
                    // set are sent only inside a block.
                    while (yd < s.height && (dd[xd, yd] & 0x3f) != 0)
                    {
	                    // Rows are 64 bytes apart: column 3, row 10 gives 0xC000+3+640 = 0xC283,
	                    // high byte first.
	                    int pos = 0xC000 + xd + (yd * 64);
	                    ms.WriteByte((byte)(pos / 256));
	                    ms.WriteByte((byte)(pos & 255));
                        for (int ixe = 0; ixe < 8; ixe++)
                        {
                            // Rows past the sprite's height are sent as zeros, so each block keeps
                            // 8 bytes.
                            if (yd + ixe < s.height)
                            {
                                ms.WriteByte(dd[xd, yd + ixe]);
                                dd[xd, yd + ixe] = 0;
                            }
                            else
                                ms.WriteByte(0);
                        }                        
                        yd += 8;
                    }
                }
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
