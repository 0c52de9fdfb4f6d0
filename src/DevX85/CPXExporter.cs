/*
 * Compresses 6-bit sprite bytes, taken row by row or column by column, into a token stream printed
 * as db lines. At each position it writes a back-reference into the last 1024 bytes, a repeat of
 * the last 1–8 bytes, or a literal, whichever covers most. Literals are 0–63, back-references
 * 64–127 and repeats 128–254, and 255 ends the stream.
 */
using System;
using System.IO;
using System.Text;

namespace DevX85
{
	public class CPXExporter:Exporter
	{
		bool v;
		public CPXExporter(bool vertical)
		{
			v = vertical;
		}
		public override exportKey getKey()
		{
			return !v?exportKey.EX_CPXH:exportKey.EX_CPXV;
		}
		public override string ToString()
		{
			return !v?"CPX - horizontální":"CPX - vertikální";
		}
		public override string export(Sprite sprite)
		{
			s = sprite;
			StringBuilder sb=new StringBuilder("");
			if (s.mode == Sprite.MODE8)
			{
				sb.Append("; Pouze pro 6px/bajt!\n");
				sb.AppendLine();
				exLabel(sb);
				exWidthHeight(sb);
				return sb.ToString();
			}
			exLabel(sb);
			exWidthHeight(sb);
			
			
			byte[] sprdata;
			if (v) getDataV(ref s.data, out sprdata);
			else getData(ref s.data,out sprdata);
			for (int i=0; i<sprdata.Length; i++)
			{
				// With the top two bits cleared, every literal stays below 64 and cannot be read
				// as a code.
				sprdata[i] &= 63;
			}
			
			// Zakódování v CPX 
			MemoryStream ms = new MemoryStream();
			int pos = 0;
			
			while (pos < sprdata.Length)
			{
				int i = sprdata.Length-pos > 8? 8: sprdata.Length-pos;
				// A pattern can't be longer than what is already written, so no repeat is tried at
				// pos 0.
				i = i>pos?pos:i;
				int maxcount = 0, bestreps = 0, bestlen = 0;
				while (i > 0)
				{
					int maxc = (sprdata.Length-pos)/i;
					if (maxc < 1) {i--;continue;}
					// At most 16 repeats, so that with a length up to 8 the code fits
					// 128+((reps-1)<<3)+(len-1); 16 repeats of 8 bytes would give 255, the end
					// marker, so a length of 8 takes at most 15.
					maxc = maxc>16?16:maxc;
					if (i == 8 && maxc == 16) maxc = 15;
					int jj;
					for (jj=0; jj<maxc*i; jj++)
					{
						// Compares ahead against the last i bytes, cycled. jj/i then counts only
						// whole repeats, and ties keep the longer pattern because i counts down.
						if (sprdata[pos-i+(jj%i)] != sprdata[pos+jj]) break;
					}
					jj/=i;
					
					if (jj*i > maxcount)
					{
						maxcount = i * jj;
						bestreps = jj;
						bestlen = i;
					}
					i--;
				}
				int maxlen = 0, bestoffset = 0;
				int o = 0;
				// Back-references reach at most 1024 bytes back and copy 4..18 bytes, so a 10-bit
				// offset (the distance back, less one) and 4-bit length-3 fit two bytes.
				if (pos-o>1024) o = pos-1024;
					while (o < pos)
					{
						int co = 0;
						while (sprdata[o+co]==sprdata[pos+co])
						{
							co++;
							if (o+co == pos) break;
							if (pos+co == sprdata.Length) break;
							if (co == 18) break;
						}
						// co>3 keeps matches of 4 or more, and >= lets a later, nearer start win
						// ties.
						if (co >= maxlen && co > 3)
						{
							maxlen = co;
							bestoffset = pos - o;
						}
						o++;
					}
				if (maxlen > maxcount)
				{
					// Návrat na dekodovatelnou šablonu
					bestoffset --;
					
					maxlen-=3;
					ms.WriteByte((byte)(64 + (maxlen<<2) + (bestoffset>>8)));
					ms.WriteByte((byte)(bestoffset&0xff));
					pos+=maxlen+3;
				}
				else if (maxcount > 1)
				{
					// One repeat of one byte is no shorter than a literal, hence maxcount>1.
					// Example: 5,5,5,5 gives literal 05, then at pos 1 three repeats of length 1:
					// 128+(2<<3)+0 = 90H.
					ms.WriteByte((byte)(128 + ((bestreps-1)<<3) + (bestlen-1)));
					pos += maxcount;
				}
				else
				{
					// Single byte
					ms.WriteByte(sprdata[pos]);
					pos++;
				}
			}
			ms.WriteByte(255);
			
			
			sb.AppendLine();
			sb.AppendFormat("        ; Původně {0} B, po komprimaci {1} B", sprdata.Length, ms.Length);
			sb.AppendLine();
			sb.AppendFormat("        ; Ušetřeno: {0} B (stlačeno na {1}%)", sprdata.Length-ms.Length, 100-(((sprdata.Length-ms.Length)*100)/sprdata.Length));
			sb.AppendLine();
			// The statistics above read the raw length before sprdata is replaced by the encoded
			// bytes.
			sprdata = ms.ToArray();
			
			
			
			
			int linecount = s.width;
			if (linecount>20) linecount = 20;
			int nb = 0;
			for (int i=0; i<sprdata.Length; i++)
			{
				if (nb==0) {sb.AppendLine();sb.Append(" db ");}
				sb.AppendFormat("0{0:X2}H",sprdata[i]);
				nb++;
				if (nb<linecount && i<sprdata.Length-1) sb.Append(",");
				else nb=0;
			}
			sb.AppendLine();
			return sb.ToString();
		}
	}
}
