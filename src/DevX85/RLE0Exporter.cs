/*
 * Run-length encodes sprite bytes, taken row by row or column by column. It prints the stream as
 * db lines after the label and a size header whose width has 128 added. MODE8 goes to export8,
 * which escapes runs with the byte 0xFD and ends with FD 00. Other modes are masked to six bits,
 * so codes 64–254 can describe runs and 255 ends the stream. Both paths report the original and
 * encoded sizes before listing the bytes.
 */
using System.IO;
using System.Text;

namespace DevX85
{
	public class RLE0Exporter:Exporter
	{
		/// <summary>
		/// True selects column order and the key EX_RLE0V.
		/// </summary>
		bool v;
		public RLE0Exporter(bool vertical)
		{
			v = vertical;
		}
		public override exportKey getKey()
		{
			return !v?exportKey.EX_RLE0H:exportKey.EX_RLE0V;
		}
		public override string ToString()
		{
			return !v?"RLE0 - horizontální":"RLE0 - vertikální";
		}
		protected string export8(Sprite sprite)
		{
			sbyte RLE_END = unchecked((sbyte)0xFD);
			s = sprite;
			StringBuilder sb=new StringBuilder("");
			exLabel(sb);
			if (s.exportWidth)
			{
				sb.Append(" db ");
				// Both encoders add 128 to the width in the header.
				sb.Append((s.width+128).ToString());
				if (s.exportHeight)
				{
					sb.Append(",");
					sb.Append(s.height.ToString());
				}
			}
			else
			
			if (s.exportHeight)
			{
				sb.Append(" db ");
				sb.Append(s.height.ToString());
			}
			byte[] data;
			if (v) getDataV(ref s.data, out data);
			else getData(ref s.data,out data);
			
			// Zakodujeme RLE
			MemoryStream ms = new MemoryStream();
            int i = 0;
            while (i < data.Length)
            {
                int konec = i;
                byte hodnota = data[i];
                // Counts the run of equal bytes starting at i, so pocet is always at least 1.
                while (konec < data.Length && data[konec] == hodnota)
                {
                    konec++;

                }
                int pocet = konec - i;
                // Runs of 0xFD itself are escaped: one becomes FD 01, two become FD 02, and longer
                // runs become FD FD (128|n).
                if (hodnota == 0xfd)
                {
                    // Hodnotu shodnou se speciálním kódem je nutné zakódovat zvlášť
                    if (pocet == 1)
                    {
                        // Jedna 0xfd připadá na 2 byty
                        ms.WriteByte(hodnota);
                        ms.WriteByte(1);
                        i += 1;
                    }
                    else if (pocet == 2)
                    {
                        // Dvě 0xfd připadají na 2 byty
                        ms.WriteByte((byte)RLE_END);
                        ms.WriteByte(2);
                        i += 2;
                    }
                    else
                    {
                        // více => jeden byte má maximální velikost 127
                        if (pocet > 127) pocet = 127;
                        ms.WriteByte((byte)RLE_END);
                        ms.WriteByte(hodnota);
                        ms.WriteByte((byte)(128 | pocet));
                        i += pocet;
                    }
                }
                else if (pocet <= 2)
                {
                    // 1 & 2 bajtová hodnota, nestojí za to kódovat na méně bajtů
                    while (pocet-- > 0)
                    {
                        ms.WriteByte(hodnota);
                        i++;
                    }
                }
                else if (hodnota == 0x0)
                {
                    // RLE 0 se kóduje na 2 bajty
                    if (pocet > 127) pocet = 127;
                    // Zero runs of 3 or more become FD n, with n at most 127. A longer run leaves
                    // its remainder for the next pass: 200 zeros give FD 7F, then FD 49.
                    i += pocet;
                    ms.WriteByte((byte)RLE_END);
                    ms.WriteByte((byte)pocet);
                }
                else if (pocet == 3)
                {
                    // Pouze tři zůstanou nezakódovány
                    ms.WriteByte(hodnota);
                    ms.WriteByte(hodnota);
                    ms.WriteByte(hodnota);
                    i += 3;
                }
                else
                {
                    // více => jeden byte má maximální velikost 127
                    if (pocet > 127) pocet = 127;
                    // Nonzero runs of 4 to 127 become three bytes: four 07H bytes give FD 07 84.
                    i += pocet;
                    ms.WriteByte((byte)RLE_END);
                    ms.WriteByte(hodnota);
                    ms.WriteByte((byte)(128 | pocet));
                }
            }


            // EoS
            ms.WriteByte((byte)RLE_END);
            ms.WriteByte(0);

            // Výpis
            
            sb.AppendLine();
            sb.AppendFormat("        ; Původně {0} B, po komprimaci {1} B", data.Length, ms.Length);
            sb.AppendLine();
            sb.AppendFormat("        ; Ušetřeno: {0} B (komprese {1}%)", data.Length-ms.Length, 100-(((data.Length-ms.Length)*100)/data.Length));
            sb.AppendLine();
            // The statistics above use the raw length; from here data holds the encoded bytes for
            // printing.
            data = ms.ToArray();
            
            // Výpis
			int linecount = s.width;
			if (linecount>20) linecount = 20;
			int nb = 0;
			for (i=0; i<data.Length; i++)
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
		
		public override string export(Sprite sprite)
		{
			// MODE8 sprites take the 0xFD escape scheme; all other modes continue below.
			if (sprite.mode == Sprite.MODE8) return export8(sprite);
			s = sprite;
			StringBuilder sb=new StringBuilder("");
			exLabel(sb);
		
			if (s.exportWidth)
			{
				sb.Append(" db ");
				sb.Append((s.width+128).ToString());
				if (s.exportHeight)
				{
					sb.Append(",");
					sb.Append(s.height.ToString());
				}
			}
			else
			
			if (s.exportHeight)
			{
				sb.Append(" db ");
				sb.Append(s.height.ToString());
			}
			
		
			byte[] data;
			if (v) getDataV(ref s.data, out data);
			else getData(ref s.data,out data);
			for (int i=0; i<data.Length; i++)
			{
				// Masking to six bits keeps every literal below 64, leaving 64–255 free for run
				// codes and the end marker.
				data[i] &= 63;
			}
			// Zakodujeme...
			MemoryStream ms = new MemoryStream();
			int pos = 0;
			while (pos<data.Length)
			{
				// Spočítáme opakování znaku
				int opakovani = pos;
				byte znak = data[pos];
				while (opakovani < data.Length && data[opakovani] == znak) opakovani++;
				int opak = opakovani - pos;
				// A single byte is written as a literal, 0–63.
				if (opak == 1)
				{
					ms.WriteByte(znak);
					pos++;
				}
				else if (znak == 0)
				{
					// Speciální znak 0, může se nahrazovat 2-128
					if (opak > 128) opak = 128;
					// Zero runs of 2 to 128 become one byte, 128+(n-2), in the range 128–254; 5
					// zeros give 131 (83H). Longer runs are split, and the rest is counted again
					// on the next pass.
					pos += opak;
					opak -= 2;
					ms.WriteByte((byte)(128+opak));
				}
				else if (opak == 2)
				{
					// A pair of equal nonzero bytes costs two bytes either way, so it stays
					// literal.
					ms.WriteByte(znak);
					ms.WriteByte(znak);
					pos += 2;
				}
				else
				{
					// Nenulový znak
					if (opak > 66) opak = 66;
					// Nonzero runs of 3 to 66 become 64+(n-3), in the range 64–127, followed by
					// the byte; four 7s give 41H 07H.
					pos += opak;
					opak -= 3;
					ms.WriteByte((byte)(64+opak));
					ms.WriteByte(znak);
				}
			}
			// Zero runs stop at code 254, so 255 is never a run code and can end the stream.
			ms.WriteByte(255);
			
			
			sb.AppendLine();
			sb.AppendFormat("        ; Původně {0} B, po komprimaci {1} B", data.Length, ms.Length);
			sb.AppendLine();
			sb.AppendFormat("        ; Ušetřeno: {0} B (komprese {1}%)", data.Length-ms.Length, 100-(((data.Length-ms.Length)*100)/data.Length));
			sb.AppendLine();
			data = ms.ToArray();
			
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
