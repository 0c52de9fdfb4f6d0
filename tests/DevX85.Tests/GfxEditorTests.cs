/*
 * Exercises the sprite editor without showing a window, in a temporary directory that each test
 * instance creates and Dispose deletes. Tests press its buttons through OnClick and set its
 * private fields by name. They then read back the .gfx and .inc files that SaveData writes, or the
 * text getIncFile builds. Opening the same name a second time loads what the first editor saved,
 * which the round-trip tests rely on. Import goes through the binary viewer form to turn raw bytes
 * into a sprite. The cases cover IDs and tables, drawing and mirroring, wide mode, the CPX packed
 * format, the colour bits, the sprite list with its scroll bar, and image conversion.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevX85;
using DevX85.ColoredScrollbar;
using Xunit;

namespace DevX85.Tests {
    /// <summary>
    /// The sprite editor driven as the program drives it: FileName set (FormEditor loads an
    /// existing file), its own buttons, fields and canvas, SaveData writing .gfx and .inc.
    /// </summary>
    public class GfxEditorTests : IDisposable {
        /// <summary>
        /// Expected export text is built with the platform newline, which the written .inc files
        /// contain.
        /// </summary>
        private static readonly string NL = Environment.NewLine;
        /// <summary>
        /// xUnit creates a new class instance for each test, so the random directory name gives
        /// every test its own files.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gfx" + Path.GetRandomFileName())).FullName;

        public void Dispose() {
            // The recursive delete also removes the .gfx, .inc and data.bin files written inside.
            Directory.Delete(dir, true);
        }

        private static void Click(object form, string button) {
            // OnClick runs the button's Click handlers without the form being shown.
            Ide.Call(Ide.Field<Button>(form, button), "OnClick", EventArgs.Empty);
        }

        private GfxEditor Open(string name) {
            var ed = new GfxEditor();
            ed.FileName = Path.Combine(dir, name);
            return ed;
        }

        /// <summary>The bytes imported through Import binárních dat as a width x height sprite.</summary>
        private Sprite Import(GfxEditor ed, byte[] bytes, int width, int height) {
            // The viewer loads from disk, so the bytes go through a file. The import adds the
            // sprite to the editor and selects it, and that selected sprite is returned.
            File.WriteAllBytes(Path.Combine(dir, "data.bin"), bytes);
            var frm = new BinViewerForm(ed);
            frm.LoadFile(Path.Combine(dir, "data.bin"));
            Ide.Field<NumericUpDown>(frm, "widthUpDown").Value = width;
            Ide.Field<NumericUpDown>(frm, "heightUpDown").Value = height;
            Click(frm, "importButton");
            return ed.spriteList.SelectedSprite;
        }

        [Fact]
        public void TwoSpritesSaveToGfxAndIncAndLoadBack() {
            var ed = Open("hero.gfx");
            Click(ed, "addButton");
            Ide.Field<TextBox>(ed, "tbName").Text = "SHIP";
            Click(ed, "addButton");
            Ide.Field<TextBox>(ed, "tbName").Text = "ALIEN";
            // Export index 1 applies to the selected sprite, ALIEN, which loads back as EX_MASK
            // while SHIP keeps EX_NORMAL.
            Ide.Field<ComboBox>(ed, "exportComboBox").SelectedIndex = 1;
            Ide.Field<CheckBox>(ed, "idcheckBox").Checked = true;
            // IDs start at 10, and the table is emitted under the upper-cased file name as DW
            // entries.
            Ide.Field<NumericUpDown>(ed, "idOffsetUpDown").Value = 10;
            Ide.Field<CheckBox>(ed, "tableCheckBox").Checked = true;
            ed.SaveData();

            var inc = File.ReadAllText(Path.Combine(dir, "hero.inc"));
            // Sprites are written in name order, so ALIEN gets 10 and SHIP gets 11 even though
            // SHIP was added first.
            Assert.Contains("ID_ALIEN      EQU    10" + NL + "ID_SHIP      EQU    11" + NL, inc);
            Assert.Contains("HERO:" + NL + "        DW    ALIEN" + NL + "        DW    SHIP" + NL, inc);

            var loaded = Open("hero.gfx");
            Assert.False(loaded.Changed);
            Assert.Equal(2, loaded.spriteList.Count);
            Assert.Equal("ALIEN", loaded.spriteList.getSprite(0).Name);
            Assert.Equal(Exporter.exportKey.EX_MASK, loaded.spriteList.getSprite(0).export);
            Assert.Equal(Exporter.exportKey.EX_NORMAL, loaded.spriteList.getSprite(1).export);
            // Each sprite's block in the .inc equals what the exporter of its saved type produces.
            Assert.Contains(Exporter.getExporter(Exporter.exportKey.EX_MASK).export(loaded.spriteList.getSprite(0)), inc);
            Assert.Contains(Exporter.getExporter(Exporter.exportKey.EX_NORMAL).export(loaded.spriteList.getSprite(1)), inc);
            // getIncFile rebuilds exactly the text that SaveData wrote.
            Assert.Equal(inc, loaded.getIncFile());
        }

        [Fact]
        public void DrawnPixelAndMirrorReachTheExport() {
            var ed = Open("draw.gfx");
            Click(ed, "addButton");   // 1 byte x 8 rows, row 0 empty
            // A left click at canvas point (1,1) sets a pixel in row 0, and the export shows it as
            // 001H, the lowest bit.
            Ide.Call(Ide.Field<Control>(ed, "spriteControl"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            ed.SaveData();
            // db 1,8 gives the width in bytes and the height in rows, followed by row 0.
            Assert.Contains(" db 1,8" + NL + " db 001H" + NL, File.ReadAllText(Path.Combine(dir, "draw.inc")));
            // The horizontal mirror turns 001H into 020H, mapping bit 0 to bit 5, so it mirrors
            // across six bit positions rather than eight.
            Click(ed, "mirrorhButton");
            Assert.True(ed.Changed);
            ed.SaveData();
            Assert.Contains(" db 1,8" + NL + " db 020H" + NL, File.ReadAllText(Path.Combine(dir, "draw.inc")));
        }

        [Fact]
        public void ImportedBinaryBlockBecomesSprite() {
            var bytes = new byte[] { 0xFF, 0x01, 0x02, 0x43, 0x84, 0xC5, 0x06, 0x77 };
            File.WriteAllBytes(Path.Combine(dir, "data.bin"), bytes);
            var ed = Open("imp.gfx");
            var frm = new BinViewerForm(ed);
            frm.LoadFile(Path.Combine(dir, "data.bin"));
            var offset = Ide.Field<NumericUpDown>(frm, "offsetUpDown");
            offset.Text = "1";                              // typed into Posun, then left with Tab
            // Setting Text alone does not change Value. OnLeave makes the control parse it, so the
            // offset 1 takes effect.
            Ide.Call(offset, "OnLeave", EventArgs.Empty);
            Ide.Field<NumericUpDown>(frm, "widthUpDown").Value = 2;
            Ide.Field<NumericUpDown>(frm, "heightUpDown").Value = 3;
            Click(frm, "importButton");

            Assert.True(ed.Changed);
            Assert.Equal(1, ed.spriteList.Count);
            var s = ed.spriteList.getSprite(0);
            Assert.Equal(2, s.width);
            Assert.Equal(3, s.height);
            // data is indexed [x, y] and filled row by row from the offset: data[x,y] = bytes[1 +
            // y*2 + x], so row 2 is bytes 5 and 6, 0C5H and 006H.
            for (int y = 0; y < 3; y++)
                for (int x = 0; x < 2; x++)
                    Assert.Equal(bytes[1 + y * 2 + x], s.data[x, y]);
            Assert.Contains(" db 2,3" + NL + " db 001H,002H" + NL + " db 043H,084H" + NL + " db 0C5H,006H" + NL, ed.getIncFile());
        }
    
        [Fact]
        public void WideMode8SpriteAndHighIdOffsetSaveAndLoadBack() {
            var ed = Open("wide.gfx");
            // The bytes 1 to 96 become a sprite 48 bytes wide and 2 rows high.
            Import(ed, Enumerable.Range(1, 96).Select(b => (byte)b).ToArray(), 48, 2);
            Ide.Field<CheckBox>(ed, "modeCheckBox").Checked = true;   // 48 bytes of 8 pixels = 64 cells
            // x = 383 is the last of 48 × 8 = 384 pixel columns, at the far edge of the widened
            // canvas.
            Ide.Call(Ide.Field<Control>(ed, "spriteControl"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 383, 1, 0));
            Ide.Field<CheckBox>(ed, "idcheckBox").Checked = true;
            // 40000 is above the signed 16-bit range, and the round trip checks that the offset
            // survives saving and loading.
            Ide.Field<NumericUpDown>(ed, "idOffsetUpDown").Value = 40000;
            ed.SaveData();
            var inc = File.ReadAllText(Path.Combine(dir, "wide.inc"));
            Assert.Contains("EQU    40000", inc);

            var loaded = Open("wide.gfx");
            var s = loaded.spriteList.getSprite(0);
            Assert.Equal(48, s.width);
            Assert.Equal(40000, Ide.Field<NumericUpDown>(loaded, "idOffsetUpDown").Value);
            Assert.Equal(inc, loaded.getIncFile());
            // Clone copies the selected sprite's pixel data into a new sprite at index 1.
            Click(loaded, "cloneButton");
            Assert.Equal(s.data, loaded.spriteList.getSprite(1).data);
        }

        [Fact]
        public void CpxCodesDecodeAndV16RejectsShortStrips() {
            var ed = Open("pack.gfx");
            // 1..10, a back-reference to the first 5, then 11..18 once and 16 times more
            var bytes = Enumerable.Range(1, 10).Concat(Enumerable.Range(1, 5)).Concat(Enumerable.Repeat(Enumerable.Range(11, 8), 17).SelectMany(r => r)).Select(b => (byte)b).ToArray();
            Import(ed, bytes, 1, bytes.Length);
            // The combo index equals the exportKey value, here the CPX packer.
            Ide.Field<ComboBox>(ed, "exportComboBox").SelectedIndex = (int)Exporter.exportKey.EX_CPXH;
            var inc = ed.getIncFile();
            // Codes are the 0xxH hex tokens written after the Ušetřeno line.
            var codes = Regex.Matches(inc.Substring(inc.IndexOf("Ušetřeno")), "0([0-9A-F]{2})H").Cast<Match>().Select(m => Convert.ToInt32(m.Groups[1].Value, 16)).ToList();
            var o = new List<byte>();   // < 64 byte, < 128 copy of 4..18 from 1..1024 back, else 1..16 repeats of the last 1..8
            // Decoding runs until code 255, which ends the stream. A code below 64 is a literal
            // byte. For example, code 72 followed by 9 copies ((72 >> 2) & 15) + 3 = 5 bytes from
            // (0 << 8 | 9) + 1 = 10 back, which is the back-reference to 1..5. From 128 up, bits
            // 0..2 give the period minus 1 and bits 3..6 give the repeat count minus 1.
            for (int k = 0, c; (c = codes[k]) != 255; k++) {
                if (c < 64) o.Add((byte)c);
                else if (c < 128) { int d = ((c & 3) << 8 | codes[++k]) + 1; for (int n = 0; n < ((c >> 2) & 15) + 3; n++) o.Add(o[o.Count - d]); }
                else for (int n = 0; n < (((c >> 3) & 15) + 1) * ((c & 7) + 1); n++) o.Add(o[o.Count - (c & 7) - 1]);
            }
            // Decoding must rebuild the imported bytes exactly.
            Assert.Equal(bytes, o.ToArray());
            Assert.Equal(255, codes.Last());

            // An all-zero 16 × 8 strip is imported and switched to the V16 export. Its 8 rows are
            // not a multiple of 16, so the header line carries the note.
            var strip = Import(ed, new byte[128], 16, 8);
            strip.export = Exporter.exportKey.EX_NORMALV16;
            Assert.Contains("BIN0000" + NL + " db 16,8 ; height must be 16 multiple" + NL, ed.getIncFile());
        }

        [Fact]
        public void ColourButtonsKeepColourHalvesAndMarkTheChange() {
            var ed = Open("col.gfx");
            var s = Import(ed, new byte[] { 0x81, 0x42 }, 1, 2);   // colour 1001: 10 in the even row, 01 in the odd
            // Saving before each button sets a fresh baseline, so the final Changed must come from
            // the black-and-white button.
            ed.SaveData();
            Click(ed, "mirrorvButton");
            // The vertical mirror swaps the pixel bits of the rows (01 and 02 trade places), while
            // the top bits stay 80H in row 0 and 40H in row 1.
            Assert.Equal(new byte[] { 0x82, 0x41 }, new[] { s.data[0, 0], s.data[0, 1] });
            ed.SaveData();
            Click(ed, "blackWhiteButton");
            // Black and white clears the two colour bits, so 0x82 becomes 2.
            Assert.Equal(2, s.data[0, 0]);
            Assert.True(ed.Changed);
        }

        [Fact]
        public void SpriteListSelectionAndScrollBarFollow() {
            var ed = Open("list.gfx");
            for (int i = 0; i < 6; i++)
                Click(ed, "addButton");
            var list = ed.spriteList;
            var bar = Ide.Field<ColoredScrollBar>(ed, "coloredScrollBar");
            // Selecting the sixth sprite scrolls the list, and the bar's Value follows the list's
            // verticalOffset. Selecting the first goes back to 0.
            list.SelectedIndex = 5;
            Assert.True(bar.Value > 0);
            Assert.Equal(Ide.Field<int>(list, "verticalOffset"), bar.Value);
            list.SelectedIndex = 0;
            Assert.Equal(0, bar.Value);

            list.SelectedIndex = 5;
            Ide.Field<TextBox>(ed, "tbName").Text = "AAA";   // sorts to the top, still selected
            Assert.Equal("AAA", list.SelectedSprite.Name);
            // Delete removes the selected AAA sprite and leaves 5. The editor's currentSprite
            // follows the new selection.
            Click(ed, "deleteButton");
            Assert.Equal(5, list.Count);
            Assert.Same(list.SelectedSprite, Ide.Field<Sprite>(ed, "currentSprite"));

            list.Clear();
            // Delete on an empty list leaves it at 0 without throwing.
            Click(ed, "deleteButton");
            Assert.Equal(0, list.Count);
        }

        [Fact]
        public void NarrowLastBlockOfConvertedImageCountsOnlyItsPixels() {
            using (var bmp = new Bitmap(7, 2)) {
                using (var g = Graphics.FromImage(bmp))
                    g.Clear(Color.White);
                bmp.SetPixel(6, 0, Color.FromArgb(100, 100, 100));   // below the average of its 1x2 block
                // At width 7 the last block is one column, x = 6. Its average comes only from its
                // two real pixels, so grey 100 falls below the mean of 100 and 255 and turns
                // black.
                using (var c = Sprite.ConvertToColorace(bmp))
                    Assert.Equal(Color.Black.ToArgb(), c.GetPixel(6, 0).ToArgb());
            }
        }
    }
}
