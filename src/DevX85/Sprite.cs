/*
 * Holds one monochrome sprite with an optional mask and 4-bit colour attributes, and provides
 * drawing, editing, clipboard transfer and binary save and load. Pixels live in data[cell, row],
 * where bit x % 6 of cell x / 6 is pixel x. Bits 6–7 of two consecutive rows, even row first,
 * together form the colour index of a 6x2 block, so pixel edits keep those bits and shifts move
 * them only with whole bytes. The transform methods set changed, and getThumb reads that flag to
 * rebuild its cached bitmap and then clears it. save and load share a tagged stream, which copy
 * and paste also pass through the clipboard.
 */
using System;
using System.Drawing;
using System.IO;

namespace DevX85
{
	public class Sprite
	{
		/// <summary>
		/// Static, so it is shared by all sprites: when true, unlit pixels are drawn in the dark
		/// variant of their block's colour instead of black.
		/// </summary>
		public static bool showBlackColor = false;
		/// <summary>
		/// Indexed [cell, row]. 64 cells cover the widest MODE8 sprite: 48 bytes of 8 pixels are
		/// 384 pixels, or 64 cells of 6.
		/// </summary>
		public byte[,] data = new byte[64, 256];
		/// <summary>
		/// Same layout as data, but only bits 0–5 are used; a set bit marks a masked pixel.
		/// </summary>
		public byte[,] mask = new byte[64, 256];
		private int _mode;
		public string Name;
		/// <summary>
		/// In bytes; pixelwidth turns it into pixels for the current mode.
		/// </summary>
		private int _width;
		private int _height;
		public bool useMask;
		private bool _exportWidth;
		private bool _exportHeight;
		private bool _useColors;
		/// <summary>
		/// Chooses which Exporter ToString uses.
		/// </summary>
		public Exporter.exportKey export;
		// ID = kód bloku, když bude někdo číst, bude vedět, co se mu načítá a co ho zajímá
		private const char ID_SPRITE = 's';
		private const char ID_WIDTH = 'w';
		private const char ID_HEIGHT = 'h';
		private const char ID_DATA = 'd';
		private const char ID_USEMASK = 'm';
		private const char ID_EXPORTMODE = 'x';
		private const char ID_MODE = 'p';
		private const char ID_END = 'e';
		private const char ID_EXPORTWIDTH = '1';
		private const char ID_EXPORTHEIGHT = '2';
		private const char ID_USECOLORS = 'c';

		/// <summary>
		/// MAX_WIDTH is in bytes and is the cap the width setter applies.
		/// </summary>
		public const int MAX_WIDTH = 48;
		public const int MAX_HEIGHT = 256;

		/// <summary>
		/// Values of mode. MODE6 maps 6 pixels to a byte and MODE8 maps 8, while storage stays in
		/// 6-bit cells either way.
		/// </summary>
		public const int MODE6 = 0;
		public const int MODE8 = 1;

		/// <summary>
		/// Cached thumbnail, rebuilt by getThumb when changed is set.
		/// </summary>
		private Bitmap thumb;
		public bool changed;

		/// <summary>
		/// Puts two formats on the clipboard: a bitmap rendered pixel by pixel through
		/// getPixelBrush, and the save() stream under "rawbinary", which paste prefers over the
		/// image. The final true keeps the data on the clipboard after the program exits.
		/// </summary>
		public void copy()
		{
			Image img = new Bitmap(pixelwidth, height);
			using (Graphics g = Graphics.FromImage(img))
			{
				for (int x = 0; x < pixelwidth; x++)
				{
					for (int y = 0; y < height; y++)
					{
						g.FillRectangle(getPixelBrush(x, y), x, y, 1, 1);
					}
				}
				System.Windows.Forms.DataObject retro = new System.Windows.Forms.DataObject();
				retro.SetData(System.Windows.Forms.DataFormats.Bitmap, img);
				using (MemoryStream ms = new MemoryStream())
				{
					using (BinaryWriter bw = new BinaryWriter(ms))
					{
						save(bw);
						retro.SetData("rawbinary", false, ms.ToArray());
					}
				}
				System.Windows.Forms.Clipboard.SetDataObject(retro, true);
			}
		}

		/// <summary>
		/// Reduces an image to what a sprite can show. In each 6x2 block, darker-than-average
		/// pixels become black and the rest take the one primary colour (one of the 7 non-black
		/// mixes of full red, green and blue) that most of them are nearest to. Works on a copy
		/// locked as 32-bit ARGB, so each pixel is the bytes B, G, R, A, and the input bitmap is
		/// left as is.
		/// </summary>
		public static Bitmap ConvertToColorace(Bitmap bitmap)
        {
            Bitmap clone = new Bitmap(bitmap);
			var filter = clone.LockBits(new Rectangle(0, 0, clone.Width, clone.Height), 
				System.Drawing.Imaging.ImageLockMode.ReadWrite, 
				System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			int bypl = 4;
            byte[] result = new byte[filter.Stride * clone.Height];
            IntPtr Scan0 = filter.Scan0;
            System.Runtime.InteropServices.Marshal.Copy(Scan0, result, 0, result.Length);
            int height = filter.Height;
            // Width in bytes, so x below steps through a row 24 bytes (6 pixels) at a time, and x
            // / 4 is the pixel column.
            int width = filter.Width * bypl;
            // Indexes 0–5 hold the top row of a block and 6–11 the bottom row.
            int[] red = new int[12];
			int[] blue = new int[12];
			int[] green = new int[12];
			int[] sum = new int[12];
            for (int y = 0; y < height; y += 2)
            {
                var currentLine = y * filter.Stride;
                // On an odd height the last row pairs with itself, so it is sampled and written
                // twice with the same values.
                var nextLine = (y + 1 < height) ?  currentLine + filter.Stride : currentLine;
                for (int x = 0; x < width; x += 4 * 6)
                {
                    int blockSum = 0;
					// The last block in a row may be narrower than 6 pixels; for example width 20
					// gives blocks of 6, 6, 6 and 2. Its unused samples are cleared, so nothing of
					// the previous block is counted.
					int chunk_cnt = Math.Min(6, bitmap.Width - x / 4);
					Array.Clear(sum, 0, sum.Length);
					for (int p = 0; p < chunk_cnt; p++)
					{
						int pixel = currentLine + (p % 6) * 4;
						int pixel2 = nextLine + (p % 6) * 4;
						blue[p] = result[pixel + x];
						green[p] = result[pixel + 1 + x];
						red[p] = result[pixel + 2 + x];
						// The weights sum to 100, so white scores 25500 and black 0; this
						// brightness decides which pixels are dropped.
						sum[p] = blue[p] * 12 + green[p] * 58 + red[p] * 30;
						blue[p + 6] = result[pixel2 + x];
						green[p + 6] = result[pixel2 + 1 + x];
						red[p + 6] = result[pixel2 + 2 + x];
						sum[p + 6] = blue[p + 6] * 12 + green[p + 6] * 58 + red[p + 6] * 30;
						blockSum += sum[p] + sum[p + 6];
					}
					// odfiltrování černé a "skoro černé"
					int avgSum = blockSum / (chunk_cnt * 2);
					for (int i = 0; i < 12; i++)
                    {
                        if (sum[i] < avgSum)
                        {
                            blue[i] = 0;
                            green[i] = 0;
                            red[i] = 0;
                            sum[i] = 0;
                        }
					}
					// nalezení nejčetnější barvy
					int[] counter = new int[8];
					const int MAX_COLOR = 255;
					for (int i = 0; i < 12; i++)
					{
						if (sum[i] != 0)
						{
							// Above the largest real distance, 3 × 255² = 195075, so the first
							// candidate always passes the first comparison.
							int el = 262144; // největší možná chyba
							int index = 0;
							for (int c = 1; c < 8; c++)
							{
								// převést na barvy Coracea 
								int pb = blue[i];
								if ((c & 1) != 0)
									pb -= MAX_COLOR;
								int pg = green[i];
								if ((c & 2) != 0)
									pg -= MAX_COLOR;
								int pr = red[i];
								if ((c & 4) != 0)
									pr -= MAX_COLOR;
								int EL_B = pb * pb + pg * pg + pr * pr;
								// With <=, a tie goes to the higher code.
								if (EL_B <= el)
								{
									el = EL_B;
									index = c;
								}
							}
							counter[index]++;
						}
					}
					// najde nejčetnější barvu, 0 = nikde není
					int nejcetnejsi = 1;
					for (int i = 2; i < 8; i++)
					{
						if (counter[i] > counter[nejcetnejsi])
							nejcetnejsi = i;
					}
					int bypv = 0, bypvg = 0, bypvr = 0;
					if ((nejcetnejsi & 1) != 0)
						bypv = MAX_COLOR;
                    if ((nejcetnejsi & 2) != 0)
						bypvg = MAX_COLOR;
                    if ((nejcetnejsi & 4) != 0)
						bypvr = MAX_COLOR;
					// zapíše nejčetnější barvu na místo obou pixel (je to 6x2)
					for (int p = 0; p < chunk_cnt; p++)
					{
						int pixel = currentLine + (p % 6) * 4;
						int pixel2 = nextLine + (p % 6) * 4;
						if (sum[p] == 0)
						{
							result[pixel + x] = 0;
							result[pixel + x + 1] = 0;
							result[pixel + x + 2] = 0;
						}
						else
						{
							result[pixel + x] = (byte)bypv;
							result[pixel + x + 1] = (byte)bypvg;
							result[pixel + x + 2] = (byte)bypvr;
						}
						if (sum[p + 6] == 0)
						{
							result[pixel2 + x] = 0;
							result[pixel2 + x + 1] = 0;
							result[pixel2 + x + 2] = 0;
						}
						else
						{
							result[pixel2 + x] = (byte)bypv;
							result[pixel2 + x + 1] = (byte)bypvg;
							result[pixel2 + x + 2] = (byte)bypvr;
						}
					}
                }
            }
			// Copies the edited bytes back before UnlockBits so that the clone receives them.
			System.Runtime.InteropServices.Marshal.Copy(result, 0, Scan0, result.Length);
			clone.UnlockBits(filter);
			return clone;

		}

		/// <summary>
		/// Replaces this sprite with clipboard content. A "rawbinary" block from copy is loaded as
		/// is, with mode, size and mask. Otherwise an image is run through ConvertToColorace and
		/// written as a MODE6 sprite with one colour per 6x2 block. changed is set even when the
		/// clipboard held neither.
		/// </summary>
		public void paste()
		{
			System.Windows.Forms.DataObject cb = System.Windows.Forms.Clipboard.GetDataObject() as System.Windows.Forms.DataObject;
			if (cb != null && cb.GetDataPresent("rawbinary"))
			{
				using (MemoryStream ms = new MemoryStream(cb.GetData("rawbinary") as byte[]))
				{
					if (ms != null)
					{
						using (BinaryReader br = new BinaryReader(ms))
						{
							load(br);
						}
						changed = true;
						return;
					}
				}
			}
			if (System.Windows.Forms.Clipboard.ContainsImage())
			{
				Bitmap img;
				using (Image clip = System.Windows.Forms.Clipboard.GetImage())
				using (Bitmap copy = new Bitmap(clip))
					img = ConvertToColorace(copy);
				mode = MODE6;
				height = img.Height;
				// Rounds up to whole 6-pixel cells, e.g. 20 pixels give 4. The setter caps this at
				// 48 cells, so columns past pixel 288 are not read.
				width = (img.Width + 5) / 6;
				// pádné přepočetní tabulky
				int[] a8_to_cc = new int[8] {
					0,5,0,1,
					10,15,2,3
				};
				for (int x = 0; x < width; x++)
				{
					for (int y = 0; y < height; y += 2)
					{
						// Each pass handles one 6x2 tile: lineoff 0–5 is row y and 6–11 is row y +
						// 1. Positions past the image read as black, and any channel at 128 or
						// above lights the pixel.
						int[] count = new int[8];
						// Zpracování jednoho tilu
						for (int lineoff = 0; lineoff < 12; lineoff++)
						{
							int xx = x * 6 + (lineoff % 6);
							Color p;
							if (xx < img.Width && (y + (lineoff / 6)) < img.Height)
								p = img.GetPixel(xx, y + (lineoff / 6));
							else
								p = Color.Black;
							int hash = (p.R < 128 ? 0 : 1);
							hash += (p.G < 128 ? 0 : 2);
							hash += (p.B < 128 ? 0 : 4);
							// připíše k přítomnému se nalezl barvám - počet výskytů barvy v bloku
							count[hash]++;
							if (hash > 0)
							{
								setPixel(xx, y + (lineoff / 6), 1);
							}
							else
								setPixel(xx, y + (lineoff / 6), 0);
						}
						// nalezení barvy(černá je černá)
						int most_present = 1;
						// Black (hash 0) is left out, so a tile with no lit pixel still gets hash
						// 1, and ties go to the lowest hash.
						int max_present = count[1];
						for (int hash = 2; hash < 8; hash++)
						{
							if (count[hash] > max_present)
							{
								max_present = count[hash];
								most_present = hash;
							}
						}
						// a8_to_cc maps the hash (1 red, 2 green, 4 blue) to the colorAce index of
						// the same colour: red 1 gives 5 (Red), red+green 3 gives 1 (Yellow), all
						// three 7 give 3 (White).
						setPixelColor(x * 6, y, a8_to_cc[most_present]);
					}
				}
				img.Dispose();

			}
			changed = true;
		}

		/// <summary>
		/// Returns the cached thumbnail unless changed is set. Otherwise it redraws it: teal, with
		/// the name in the bottom 20 pixels and the sprite scaled to fit the tile less 18 pixels
		/// and centred, then clears changed. Example: a 128 tile and a 6x8-pixel sprite give
		/// factors 110/6 ≈ 18.3 and 110/8 = 13.75. The smaller wins, so the image is 82.5 × 110 at
		/// x 22.75, y 0.
		/// </summary>
		public Image getThumb(int tilew, int tileh)
		{
			if (thumb != null && !changed)
				return thumb;
			if (thumb != null)
				thumb.Dispose();
			thumb = new Bitmap(tilew, tileh);
			using (Graphics g = Graphics.FromImage(thumb))
			{
				g.FillRectangle(Brushes.Teal, 0, 0, tilew, tileh - 2);
				using (StringFormat f = new StringFormat())
				using (Font font = new Font("Tahoma", 10, FontStyle.Bold))
				{
					f.LineAlignment = StringAlignment.Center;
					f.Alignment = StringAlignment.Center;
					g.DrawString(Name, font, Brushes.LightGray, new RectangleF(0, tileh - 20, tilew, 20), f);
				}


				// showBlackColor is static, so it is switched off only for this render and then
				// restored; unlit pixels come out black in the thumbnail.
				bool back = showBlackColor;
				showBlackColor = false;
				using (Image img = new Bitmap(pixelwidth, height))
				{
					using (Graphics g2 = Graphics.FromImage(img))
					{
						for (int x = 0; x < pixelwidth; x++)
						{
							for (int y = 0; y < height; y++)
							{
								g2.FillRectangle(getPixelBrush(x, y), x, y, 1, 1);
							}
						}
					}
					// Nearest-neighbour with the half-pixel offset keeps each enlarged sprite
					// pixel a sharp square.
					g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
					g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
					// vypočítat scalling
					float scallW = (float)(tilew - 18) / pixelwidth;
					float scallH = (float)(tileh - 18) / height;
					float scallF = Math.Min(scallW, scallH);
					g.DrawImage(img, (tilew - pixelwidth * scallF) / 2.0f, (tileh - 18 - height * scallF) / 2.0f, pixelwidth * scallF, height * scallF);
				}
				showBlackColor = back;
			}
			changed = false;
			return thumb;
		}

		// edit mode
		public int mode
		{
			get { return _mode; }
			// Setting the mode does not convert width, so pixelwidth changes: 6 bytes are 36
			// pixels in MODE6 and 48 in MODE8.
			set { _mode = value; }
		}

		// width vyjadřuje počet bytů!
		public int width
		{
			get { return _width; }
			set
			{
				// Only an upper cap; zero or negative values are stored as they are.
				if (value > MAX_WIDTH)
					_width = MAX_WIDTH;
				else
					_width = value;
			}
		}

		/// <summary>
		/// Indexed by the 4-bit attribute of a 6x2 block, as rebuilt in getPixelColor; used for lit
		/// pixels.
		/// </summary>
		public Brush[] colorAce = new Brush[] {
			Brushes.Green,
			Brushes.Yellow,
			Brushes.Cyan,
			Brushes.White,
			Brushes.Yellow,
			Brushes.Red,
			Brushes.Magenta,
			Brushes.Magenta,
			Brushes.Cyan,
			Brushes.Magenta,
			Brushes.Blue,
			Brushes.Magenta,
			Brushes.White,
			Brushes.Magenta,
			Brushes.Magenta,
			Brushes.Magenta
		};

		/// <summary>
		/// Same indexes as colorAce, used for unlit pixels while showBlackColor is set.
		/// </summary>
		public Brush[] colorAceDark = new Brush[] {
			Brushes.Black,
			Brushes.DarkKhaki,
			Brushes.DarkCyan,
			Brushes.DimGray,
			Brushes.DarkKhaki,
			Brushes.DarkRed,
			Brushes.DarkMagenta,
			Brushes.DarkMagenta,
			Brushes.DarkCyan,
			Brushes.DarkMagenta,
			Brushes.DarkBlue,
			Brushes.DarkMagenta,
			Brushes.DimGray,
			Brushes.DarkMagenta,
			Brushes.DarkMagenta,
			Brushes.DarkMagenta
		};

		public bool exportWidth
		{
			get { return _exportWidth; }
			set { _exportWidth = value; }
		}

		public bool exportHeight
		{
			get { return _exportHeight; }
			set { _exportHeight = value; }
		}

		/// <summary>
		/// Pixels per row: width 48 is 288 pixels in MODE6 and 384 in MODE8, the latter spanning
		/// cells 0–63.
		/// </summary>
		public int pixelwidth
		{
			get
			{
				if (_mode == MODE6)
					return _width * 6;
				return _width * 8;
			}
		}

		public bool useColors
		{
			get { return _useColors; }
			set { _useColors=value; }
		}

		/// <summary>
		/// Starts as a 1-byte by 8-row MODE6 sprite with a small pattern in cell 0 and all colour
		/// attributes 0.
		/// </summary>
		public Sprite()
		{
			_width = 1;
			_height = 8;
			Name = "Sprite";
			export = Exporter.exportKey.EX_NORMAL;
			_exportHeight = true;
			_exportWidth = true;
			_mode = MODE6;
			_useColors = false;

			// defaultní nastavení
			data[0, 0] = 0b00000;
			data[0, 1] = 0b11110;
			data[0, 2] = 0b111111;
			data[0, 3] = 0b101101;
			data[0, 4] = 0b111111;
			data[0, 5] = 0b110011;
			data[0, 6] = 0b11110;
			data[0, 7] = 0;


		}

		/// <summary>
		/// Copies size, mask flag, export settings, mode and both arrays. The new name steps a
		/// trailing digit: "Sprite1" gives "Sprite2", "Sprite9" gives "Sprite90", "Sprite" gives
		/// "Sprite2", and an empty name gives "SPRITE".
		/// </summary>
		public Sprite clone()
		{
			Sprite s = new Sprite();
			s._width = _width;
			s._height = _height;
			s.useMask = useMask;
			if (Name.Length > 0)
			{
				char z = Name[Name.Length - 1];
				if (Char.IsDigit(z))
				{
					if (z < '9')
					{
						z++;
						s.Name = Name.Substring(0, Name.Length - 1) + z;
					}
					else
						s.Name = Name + "0";
				}
				else
					s.Name = Name + "2";
			}
			else
				s.Name = "SPRITE";
			s.exportHeight = exportHeight;
			s.exportWidth = exportWidth;
			s.mode = mode;
			// Copies all 64 cells with all of their rows, since MODE8 uses cells past 48.
			Array.Copy(data, s.data, data.Length);
			Array.Copy(mask, s.mask, mask.Length);
			s.export = export;
			return s;
		}

		public int height
		{
			get { return _height; }
			set
			{
				// Capped at MAX_HEIGHT, the row count of data; there is no lower bound.
				if (value > MAX_HEIGHT)
					_height = MAX_HEIGHT;
				else
					_height = value;
			}
		}

		/// <summary>
		/// Zeroes pixel and attribute bits of cells 0–47 over all 256 rows, in data and mask.
		/// </summary>
		public void clear()
		{
			for (int x = 0; x < MAX_WIDTH; x++)
			{
				for (int y = 0; y < MAX_HEIGHT; y++)
				{
					data[x, y] = 0;
				}
			}
			for (int x = 0; x < MAX_WIDTH; x++)
			{
				for (int y = 0; y < MAX_HEIGHT; y++)
				{
					mask[x, y] = 0;
				}
			}
		}

		public void clearAttribute()
		{
			//
			// smaže všechny barvy v sprite, resp. nastaví je na černou
			//
			for (int x = 0; x < MAX_WIDTH; x++)
			{
				for (int y = 0; y < MAX_HEIGHT; y++)
				{
					// Keeps pixel bits 0–5 and zeroes bits 6–7, so every block's attribute index
					// becomes 0.
					data[x, y] = (byte)(data[x, y] & 63);
				}
			}
			changed = true;
		}

		/// <summary>
		/// x may be any pixel of the block, and y is rounded down to the even row. Index bits 3–2
		/// go to bits 7–6 of the even row and bits 1–0 to bits 7–6 of the odd row; e.g. index 5
		/// (0101) puts 01 in both. On an odd height the last block has no odd row, so its low two
		/// bits are dropped.
		/// </summary>
		public void setPixelColor(int x, int y, int index)
		{
			//
			// Nastaví barvu bloku, do kterého pixel patří
			//
			if (y < 0 || x < 0 || x >= pixelwidth || y >= height)
			{
				return;
			}
			// 0x7ffffffe clears bit 0, e.g. row 7 becomes 6.
			y &= 0x7fffffff - 1;
			int bx = x / 6;
			data[bx, y] = (byte)((data[bx, y] & 0b111111) | ((index & 0b1100) << 4));
			if (y + 1 < height)
				data[bx, y + 1] = (byte)((data[bx, y + 1] & 0b111111) | ((index & 0b11) << 6));
		}

		/// <summary>
		/// Cells are 6 pixels wide in both modes, so in MODE8 pixel 8 is bit 2 of cell 1.
		/// Out-of-range coordinates read as unlit.
		/// </summary>
		public bool getPixel(int x, int y)
		{
			if (y < 0 || x < 0 || x >= pixelwidth || y >= height)
			{
				return false;
			}
			int bx = x / 6;
			int c = x % 6;
			return (data[bx, y] & (1 << c)) != 0;
		}

		public bool getMaskPixel(int x, int y)
		{
			if (y < 0 || x < 0 || x >= pixelwidth || y >= height)
			{
				return false;
			}
			int bx = x / 6;
			int c = x % 6;
			return (mask[bx, y] & (1 << c)) != 0;
		}

		/// <summary>
		/// Rebuilds the block index as the inverse of setPixelColor: (even &gt;&gt; 4) &amp; 12
		/// restores bits 3–2 and (odd &gt;&gt; 6) &amp; 3 restores bits 1–0. Lit pixels take
		/// colorAce, unlit ones take colorAceDark only while showBlackColor is set, and otherwise
		/// they are black.
		/// </summary>
		public Brush getPixelColor(int x, int y)
		{
			if (y < 0 || x < 0 || x >= pixelwidth || y >= height)
			{
				return Brushes.Black;
			}
			else
			{
				int bx = x / 6;
				int evenY = y & (0x7fffffff - 1);
				int c = x % 6;
				if ((data[bx, y] & (1 << c)) != 0)
				{
					int index = (data[bx, evenY] >> 4) & 12;
					if (evenY + 1 < height)
						index |= (data[bx, evenY + 1] >> 6) & 3;


					return colorAce[index];
				}
				else if (showBlackColor)
				{
					int index = (data[bx, evenY] >> 4) & 12;
					if (evenY + 1 < height)
						index |= (data[bx, evenY + 1] >> 6) & 3;


					return colorAceDark[index];
				}
				else
					return Brushes.Black;
			}
		}

		/// <summary>
		/// With the mask on, masked pixels show blue (unlit) or turquoise (lit). Otherwise
		/// attribute colours apply only when useColors is set and the mode is not MODE8, and plain
		/// black or white is used in all other cases.
		/// </summary>
		public Brush getPixelBrush(int x, int y)
		{
			int val = value(x, y);
			if (useMask)
			{
				if (maskvalue(x, y) == 0)
				{
					if (useColors && mode != MODE8)
					{
						return getPixelColor(x, y);
					}
					else if (val == 0)
					{
							return Brushes.Black;
					}
					else
					{
							return Brushes.White;
					}
				}
				else
				{
					if (val == 0)
						return Brushes.Blue;
					else
						return Brushes.Turquoise;
				}
			}
			else
			{
				if (useColors && mode != MODE8)
				{
					return getPixelColor(x, y);
				}
				else if (val == 0)
				{
					return Brushes.Black;
				}
				else
				{
					return Brushes.White;
				}
			}
		}

		public int value(int x, int y)
		{
			if (y < 0 || x < 0 || x >= pixelwidth || y >= height)
			{
				return 0;
			}
			int bx = x / 6;
			int c = x % 6;
			if ((data[bx, y] & (1 << c)) != 0)
				return 1;
			return 0;
		}

		/// <summary>
		/// Rotates each row one pixel right with wrap-around. In MODE6, pixel bits move up one,
		/// each cell's bit 5 carries into bit 0 of the next cell, and bits 6–7 stay put so block
		/// colours do not move. MODE8 rows need not end on a cell boundary, so they are rotated
		/// pixel by pixel.
		/// </summary>
		public void moveRight()
		{
			for (int y = 0; y < height; y++)
			{
				if (mode == MODE6)
				{
					// Seeds the carry with the last cell's pixel 5, which wraps round to pixel 0
					// of cell 0.
					int last = data[width - 1, y] & 0b100000;
					int lastb = mask[width - 1, y] & 0b100000;
					// posun dat
					for (int x = 0; x < width; x++)
					{
						byte ii = (byte)(((data[x, y] & 0b11111) << 1) + (last == 0 ? 0 : 1));
						last = data[x, y] & 0b100000;
						data[x, y] = (byte)(ii | (data[x, y] & 0b11000000));

						// Mask bytes have no attribute bits, so the whole byte is shifted and cut
						// to 6 bits.
						byte ib = (byte)((mask[x, y] << 1) + (lastb == 0 ? 0 : 1) & 0b111111);
						lastb = mask[x, y] & 0b100000;
						mask[x, y] = ib;
					}
				}
				else if (mode == MODE8)
				{
					// Starts with the last pixel so that it lands in pixel 0; each step then
					// writes the previous pixel's value.
					bool last = getPixel(pixelwidth - 1, y);
					for (int x = 0; x < pixelwidth; x++)
					{
						bool b = getPixel(x, y);
						setPixel(x, y, last ? 1 : 0);
						last = b;
					}
					last = getMaskPixel(pixelwidth - 1, y);
					for (int x = 0; x < pixelwidth; x++)
					{
						bool b = getMaskPixel(x, y);
						setMaskPixel(x, y, last ? 1 : 0);
						last = b;
					}
				}
			}
			changed = true;
		}

		/// <summary>
		/// Swaps pixel x with pixel pixelwidth − 1 − x in data and mask. setPixel touches only
		/// pixel bits, so colour attributes keep their cells, and with an odd pixel width the
		/// middle column stays.
		/// </summary>
		public void mirror()
		{
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < pixelwidth / 2; x++)
				{
					int val = value(x, y);
					setPixel(x, y, value(pixelwidth - x - 1, y));
					setPixel(pixelwidth - 1 - x, y, val);
					val = maskvalue(x, y);
					setMaskPixel(x, y, maskvalue(pixelwidth - x - 1, y));
					setMaskPixel(pixelwidth - 1 - x, y, val);
				}
			}
			changed = true;
		}

		/// <summary>
		/// Swaps whole bytes, attributes included, between row y and row height − 1 − y in each of
		/// the ceil(pixelwidth / 6) used cells, e.g. 4 cells for a 24-pixel MODE8 row.
		/// </summary>
		public void mirrorv()
		{
			int xs = (pixelwidth + 5) / 6;
			for (int x = 0; x < xs; x++)
			{
				for (int y = 0; y < height / 2; y++)
				{
					byte ii = data[x, y];
					byte ib = mask[x, y];
					data[x, y] = data[x, height - 1 - y];
					data[x, height - 1 - y] = ii;
					mask[x, y] = mask[x, height - 1 - y];
					mask[x, height - 1 - y] = ib;
				}
				// On an even height the rows of each pair come back swapped, so the attribute
				// halves are swapped back: the upper colour bits belong in the even row.
				if (height % 2 == 0)
				{
					for (int y = 0; y < height; y += 2)
					{
						byte ii = data[x, y];
						data[x, y] = (byte)((ii & 0b111111) | (data[x, y + 1] & 0b11000000));
						data[x, y + 1] = (byte)((data[x, y + 1] & 0b111111) | (ii & 0b11000000));
					}
				}
			}
			changed = true;
		}

		/// <summary>
		/// Reverse of moveRight: bits shift down, each cell's bit 0 becomes bit 5 (value 32) of the
		/// cell to its left, and cell 0's bit 0 wraps to the last cell. Cells are walked right to
		/// left so the carry comes from the cell just handled.
		/// </summary>
		public void moveLeft()
		{
			for (int y = 0; y < height; y++)
			{
				if (mode == MODE6)
				{
					int first = data[0, y] & 0b1;
					int firstb = mask[0, y] & 0b1;
					for (int x = width - 1; x >= 0; x--)
					{
						byte ii = (byte)(((data[x, y] & 0b111111) >> 1) + (first == 0 ? 0 : 32));
						first = data[x, y] & 0b1;
						data[x, y] = (byte)(ii | (data[x, y] & 0b11000000));

						byte ib = (byte)((mask[x, y] >> 1) + (firstb == 0 ? 0 : 32) & 0b111111);
						firstb = mask[x, y] & 0b1;
						mask[x, y] = ib;
					}
				}
				else if (mode == MODE8)
				{
					bool first = getPixel(0, y);
					for (int x = pixelwidth - 1; x >= 0; x--)
					{
						bool b = getPixel(x, y);
						setPixel(x, y, first ? 1 : 0);
						first = b;
					}
					first = getMaskPixel(0, y);
					for (int x = pixelwidth - 1; x >= 0; x--)
					{
						bool b = getMaskPixel(x, y);
						setMaskPixel(x, y, first ? 1 : 0);
						first = b;
					}
				}
			}
			changed = true;
		}

		/// <summary>
		/// Rotates each cell column up one row, with row 0 wrapping to the bottom. Walking from the
		/// bottom, each row takes the old row below it, held in ii. Only pixel bits 0–5 move, so
		/// block colours stay in place, while mask bytes move whole.
		/// </summary>
		public void moveUp()
		{
			// pro mód 6 i 8 se posunou tilesy, ty stejně netvoří spojitý celek
			int xs = (pixelwidth + 5) / 6;
			for (int x = 0; x < xs; x++)
			{
				byte ii = data[x, 0];
				byte ib = mask[x, 0];
				for (int y = height - 1; y >= 0; y--)
				{
					byte ii2 = data[x, y];
					data[x, y] = (byte)((ii & 0b111111) | (data[x, y] & 0b11000000));
					ii = ii2;

					byte ib2 = mask[x, y];
					mask[x, y] = ib;
					ib = ib2;
				}
			}
			changed = true;
		}

		/// <summary>
		/// Reverse of moveUp: walking from the top, each row takes the row above, and the last row
		/// wraps to row 0, again leaving attribute bits in place.
		/// </summary>
		public void moveDown()
		{
			// pro mód 6 i 8 se posunou tilesy, ty stejně netvoří spojitý celek
			int xs = (pixelwidth + 5) / 6;
			for (int x = 0; x < xs; x++)
			{
				byte ii = data[x, height - 1];
				byte ib = mask[x, height - 1];
				for (int y = 0; y < height; y++)
				{
					byte ii2 = data[x, y];
					data[x, y] = (byte)((ii & 0b111111) | (data[x, y] & 0b11000000));
					ii = ii2;

					byte ib2 = mask[x, y];
					mask[x, y] = ib;
					ib = ib2;
				}
			}
			changed = true;
		}

		public int maskvalue(int x, int y)
		{
			if (y < 0 || x < 0 || x >= pixelwidth || y >= height)
			{
				return 0;
			}
			int bx = x / 6;
			int c = x % 6;
			if ((mask[bx, y] & (1 << c)) != 0)
				return 1;
			return 0;
		}

		/// <summary>
		/// Clears bit x % 6 of the cell, then ORs in value at that bit. value must be 0 or 1, since
		/// a larger one would reach neighbouring bits. Coordinates outside the sprite are ignored.
		/// </summary>
		public void setPixel(int x, int y, int value)
		{
			if (y < 0 || x < 0 || x >= pixelwidth || y >= height)
			{
				return;
			}
			int bx = x / 6;
			int c = x % 6;
			byte i = data[bx, y];
			i = (byte)((i & (~(1 << c))) | (value * (1 << c)));
			data[bx, y] = i;
		}

		public void setMaskPixel(int x, int y, int value)
		{
			if (y < 0 || x < 0 || x >= pixelwidth || y >= height)
			{
				return;
			}
			int bx = x / 6;
			int c = x % 6;
			byte i = mask[bx, y];
			i = (byte)((i & (~(1 << c))) | (value * (1 << c)));
			mask[bx, y] = i;
		}

		/// <summary>
		/// Raw cell byte including attribute bits; only the array's own bounds are checked.
		/// </summary>
		public byte getByte(int x, int y)
		{
			return data[x, y];
		}

		/// <summary>
		/// Output of the exporter chosen by export, or an empty string if getExporter returns none.
		/// </summary>
		public override string ToString()
		{
			Exporter export = Exporter.getExporter(this.export);
			if (export == null)
				return "";
			return export.export(this);
		}

		/// <summary>
		/// Writes each field as a tag char followed by its value, with width, height and mode ahead
		/// of the pixel block, since load needs them to read it. Width is stored as a cell count,
		/// ceil(pixelwidth / 6), so a 3-byte MODE8 sprite (24 pixels) stores 4. Data and, when
		/// useMask is set, mask follow row by row, and ID_END closes the block.
		/// </summary>
		public void save(BinaryWriter bw)
		{
			int w = (pixelwidth + 5) / 6;
			bw.Write(ID_SPRITE);
			bw.Write(Name);
			bw.Write(ID_WIDTH);
			bw.Write(w);
			bw.Write(ID_HEIGHT);
			bw.Write(height);
			bw.Write(ID_MODE);
			bw.Write(_mode);
			bw.Write(ID_EXPORTWIDTH);
			bw.Write(_exportWidth);
			bw.Write(ID_EXPORTHEIGHT);
			bw.Write(_exportHeight);
			bw.Write(ID_USECOLORS);
			bw.Write(_useColors);
			bw.Write(ID_EXPORTMODE);
			bw.Write((int)export);
			bw.Write(ID_DATA);
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < w; x++)
				{
					bw.Write(data[x, y]);
				}
			}
			if (useMask)
			{
				bw.Write(ID_USEMASK);
				for (int y = 0; y < height; y++)
				{
					for (int x = 0; x < w; x++)
					{
						bw.Write(mask[x, y]);
					}
				}
			}
			bw.Write(ID_END);
		}

		/// <summary>
		/// Reads tagged fields until ID_END; unknown IDs are skipped without reading their payload.
		/// ID_WIDTH and ID_HEIGHT must come before the data blocks, since those loops use them.
		/// A block without ID_USEMASK has no mask, as save() writes it.
		/// </summary>
		public void load(BinaryReader br)
		{
			bool done = false;
			useMask = false;
			while (!done)
			{
				char id = br.ReadChar();
				switch (id)
				{
					case ID_SPRITE:
						Name = br.ReadString();
						break;
					case ID_WIDTH://počet tilesů, ne bytů
						// Not clamped by the width setter: MODE8 saves up to 64 cells, e.g. 48 bytes
						// give 64 cells.
						_width = br.ReadInt32();
						break;
					case ID_HEIGHT:
						height = br.ReadInt32();
						break;
					case ID_MODE:
						_mode = br.ReadInt32();
						break;
					// Reads height rows of width cells in the order save writes them; at this
					// point width still holds the stored cell count.
					case ID_DATA: //vykreslená spróta
						for (int y = 0; y < height; y++)
						{
							for (int x = 0; x < width; x++)
							{
								data[x, y] = br.ReadByte();
							}
						}
						break;
					case ID_USEMASK://maska data
						useMask = true;
						for (int y = 0; y < height; y++)
						{
							for (int x = 0; x < width; x++)
							{
								mask[x, y] = br.ReadByte();
							}
						}
						break;
					case ID_EXPORTMODE:
						export = (Exporter.exportKey)br.ReadInt32();
						break;
					case ID_EXPORTWIDTH:
						_exportWidth = br.ReadBoolean();
						break;
					case ID_EXPORTHEIGHT:
						_exportHeight = br.ReadBoolean();
						break;
					case ID_USECOLORS:
						_useColors = br.ReadBoolean();
						break;
					case ID_END:
						done = true;
						break;
				}
			}
			// Turns the stored MODE8 cell count back into bytes: 4 cells give 4 × 6 / 8 = 3, and
			// 64 give 48. save rounds up by fewer than 8 pixels, so rounding down returns the
			// saved width, e.g. 5 bytes → 7 cells → 42 / 8 = 5.
			if (_mode == MODE8)
			{
				_width = width * 6 / 8;
			}
		}
	}
}
