/*
 * Base class of the sprite exporters, plus a registry holding one shared instance of each kind.
 * getExporter maps a key to its instance. Each export sets s, writes the label and size header
 * through the helpers, and turns the sprite into bytes with getData, getMaskedData or getDataV
 * before printing them. The helpers all read s, so export must assign it first.
 */
using System.Linq;
using System.Text;

namespace DevX85
{
	/// <summary>
	/// Exportuje grafiku do pomocných definičních souborů pro assembler.
	/// </summary>
	public class Exporter
	{
		public enum exportKey
		{
			EX_NORMAL = 0,
			EX_MASK = 1,
			EX_MASKFROMBOTTOM = 2,
			EX_RLE0H = 3,
			EX_RLE0V = 4,
			EX_CPXH = 5,
			EX_CPXV = 6,
			EX_LOGO = 7,
			EX_MASKSPRITE = 8,
			EX_NONE = 9,
			EX_CLOGO = 10,
			EX_MASKSPRITEX = 11,
			EX_V4EXPORTER = 12,
			EX_NORMALV = 13,
			EX_NORMALV16 = 14

		}
		protected exportKey key;
		protected Sprite s;
		/// <summary>
		/// The registry holds one instance per kind and reuses it on every lookup, so s keeps the
		/// last sprite that instance exported.
		/// </summary>
		static Exporter[] exporters={
			new NormalExporter(),
			new MaskExporter(),
			new MaskBottomExporter(),
			new RLE0Exporter(false),
			new RLE0Exporter(true),
			new CPXExporter(false),
			new CPXExporter(true),
			new LogoExporter(),
			new MaskSpriteExporter(),
			new NoneExporter(),
			new CLogoExporter(),
			new MaskSpriteExporterX(),
			new V4Exporter(),
			new NormalVExporter(),
			new NormalV16Exporter()
		};
		
		public static Exporter getExporter(exportKey key)
		{
			foreach(Exporter e in exporters)
			{
				// A linear search returns the first match. An unknown key gets a plain Exporter,
				// whose export returns null.
				if(e.getKey()==key) return e;
			}
			return new Exporter();
			
		}
		
		public virtual exportKey getKey()
		{
			return exportKey.EX_NORMAL;
		}
		
		public override string ToString()
		{
			return "Neexportovat";
		}

		/// <summary>
		/// The name is written as it is, braces included.
		/// </summary>
		protected void exLabel(StringBuilder sb)
		{
			sb.Append(s.Name);
			sb.AppendLine();
		}
		
		protected void exWidthHeight(StringBuilder sb)
		{
			// Writes no newline of its own, since callers start their data with AppendLine. It
			// prints width,height, width alone, height alone, or nothing.
			if (s.exportWidth)
			{
				sb.Append(" db ");
				sb.Append(s.width.ToString());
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
		}
		
		/// <summary>
		/// Builds a row-major array of width*height bytes at index y*width+x. MODE6 copies p's
		/// bytes. Other modes ignore p and pack 8 pixels from s.getPixel into each byte, leftmost
		/// pixel in bit 0, so width counts bytes.
		/// </summary>
		protected void getData(ref byte[,] p, out byte[] d)
		{
			d = new byte[s.width * s.height];
			if (s.mode == Sprite.MODE6)
			{
				for (int y = 0; y < s.height; y++)
				{
					for (int x = 0; x < s.width; x++)
					{
						d[y * s.width + x] = p[x, y];
					}
				}
			}
			else
			{
				for (int y = 0; y < s.height; y++)
				{
					for (int x = 0; x < s.width; x++)
					{
						int z = x * 8;
						byte b = (byte) (s.getPixel(z + 0, y) ? 1 : 0);
						b |= (byte) (s.getPixel(z + 1, y) ? 2 : 0);
						b |= (byte) (s.getPixel(z + 2, y) ? 4 : 0);
						b |= (byte) (s.getPixel(z + 3, y) ? 8 : 0);
						b |= (byte) (s.getPixel(z + 4, y) ? 16 : 0);
						b |= (byte) (s.getPixel(z + 5, y) ? 32 : 0);
						b |= (byte) (s.getPixel(z + 6, y) ? 64 : 0);
						b |= (byte) (s.getPixel(z + 7, y) ? 128 : 0);
						d[y * s.width + x] = b;
					}
				}
			}
		}
		/// <summary>
		/// Same layout as getData, but outside MODE6 the bits come from s.getMaskPixel.
		/// </summary>
		protected void getMaskedData(ref byte[,] p, out byte[] d)
		{
			d = new byte[s.width * s.height];
			if (s.mode == Sprite.MODE6)
			{
				for (int y = 0; y < s.height; y++)
				{
					for (int x = 0; x < s.width; x++)
					{
						d[y * s.width + x] = p[x, y];
					}
				}
			}
			else
			{
				for (int y = 0; y < s.height; y++)
				{
					for (int x = 0; x < s.width; x++)
					{
						int z = x * 8;
						byte b = (byte) (s.getMaskPixel(z + 0, y) ? 1 : 0);
						b |= (byte) (s.getMaskPixel(z + 1, y) ? 2 : 0);
						b |= (byte) (s.getMaskPixel(z + 2, y) ? 4 : 0);
						b |= (byte) (s.getMaskPixel(z + 3, y) ? 8 : 0);
						b |= (byte) (s.getMaskPixel(z + 4, y) ? 16 : 0);
						b |= (byte) (s.getMaskPixel(z + 5, y) ? 32 : 0);
						b |= (byte) (s.getMaskPixel(z + 6, y) ? 64 : 0);
						b |= (byte) (s.getMaskPixel(z + 7, y) ? 128 : 0);
						d[y * s.width + x] = b;
					}
				}
			}
		}

		/// <summary>
		/// Column-major, at index x*height+y, so with width 2 and height 3 the byte at (1,0) lands
		/// at index 3.
		/// </summary>
		protected void getDataV(ref byte[,] p, out byte[] d)
		{
			d = new byte[s.width * s.height];
			if (s.mode == Sprite.MODE6)
			{
				for (int y = 0; y < s.height; y++)
				{
					for (int x = 0; x < s.width; x++)
					{
						d[x * s.height + y] = p[x, y];
					}
				}
			}
			else
			{
				for (int y = 0; y < s.height; y++)
				{
					for (int x = 0; x < s.width; x++)
					{
						int z = x * 8;
						byte b = (byte) (s.getPixel(z + 0, y) ? 1 : 0);
						b |= (byte) (s.getPixel(z + 1, y) ? 2 : 0);
						b |= (byte) (s.getPixel(z + 2, y) ? 4 : 0);
						b |= (byte) (s.getPixel(z + 3, y) ? 8 : 0);
						b |= (byte) (s.getPixel(z + 4, y) ? 16 : 0);
						b |= (byte) (s.getPixel(z + 5, y) ? 32 : 0);
						b |= (byte) (s.getPixel(z + 6, y) ? 64 : 0);
						b |= (byte) (s.getPixel(z + 7, y) ? 128 : 0);
						d[x * s.height + y] = b;
					}
				}
			}

		}
		
		
		/// <summary>
		/// Returns null here; subclasses return the whole assembler text.
		/// </summary>
		public virtual string export(Sprite s)
		{
			return null;
		}

	}


}
