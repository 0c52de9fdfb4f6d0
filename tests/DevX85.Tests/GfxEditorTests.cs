using System;
using System.IO;
using System.Windows.Forms;
using DevX85;
using Xunit;

namespace DevX85.Tests {
    /// <summary>
    /// The sprite editor driven as the program drives it: FileName set (FormEditor loads an
    /// existing file), its own buttons, fields and canvas, SaveData writing .gfx and .inc.
    /// </summary>
    public class GfxEditorTests : IDisposable {
        private static readonly string NL = Environment.NewLine;
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gfx" + Path.GetRandomFileName())).FullName;

        public void Dispose() {
            Directory.Delete(dir, true);
        }

        private static void Click(object form, string button) {
            Ide.Call(Ide.Field<Button>(form, button), "OnClick", EventArgs.Empty);
        }

        private GfxEditor Open(string name) {
            var ed = new GfxEditor();
            ed.FileName = Path.Combine(dir, name);
            return ed;
        }

        [Fact]
        public void TwoSpritesSaveToGfxAndIncAndLoadBack() {
            var ed = Open("hero.gfx");
            Click(ed, "addButton");
            Ide.Field<TextBox>(ed, "tbName").Text = "SHIP";
            Click(ed, "addButton");
            Ide.Field<TextBox>(ed, "tbName").Text = "ALIEN";
            Ide.Field<ComboBox>(ed, "exportComboBox").SelectedIndex = 1;
            Ide.Field<CheckBox>(ed, "idcheckBox").Checked = true;
            Ide.Field<NumericUpDown>(ed, "idOffsetUpDown").Value = 10;
            Ide.Field<CheckBox>(ed, "tableCheckBox").Checked = true;
            ed.SaveData();

            var inc = File.ReadAllText(Path.Combine(dir, "hero.inc"));
            Assert.Contains("ID_ALIEN      EQU    10" + NL + "ID_SHIP      EQU    11" + NL, inc);
            Assert.Contains("HERO:" + NL + "        DW    ALIEN" + NL + "        DW    SHIP" + NL, inc);

            var loaded = Open("hero.gfx");
            Assert.False(loaded.Changed);
            Assert.Equal(2, loaded.spriteList.Count);
            Assert.Equal("ALIEN", loaded.spriteList.getSprite(0).Name);
            Assert.Equal(Exporter.exportKey.EX_MASK, loaded.spriteList.getSprite(0).export);
            Assert.Equal(Exporter.exportKey.EX_NORMAL, loaded.spriteList.getSprite(1).export);
            Assert.Contains(Exporter.getExporter(Exporter.exportKey.EX_MASK).export(loaded.spriteList.getSprite(0)), inc);
            Assert.Contains(Exporter.getExporter(Exporter.exportKey.EX_NORMAL).export(loaded.spriteList.getSprite(1)), inc);
            Assert.Equal(inc, loaded.getIncFile());
        }

        [Fact]
        public void DrawnPixelAndMirrorReachTheExport() {
            var ed = Open("draw.gfx");
            Click(ed, "addButton");   // 1 byte x 8 rows, row 0 empty
            Ide.Call(Ide.Field<Control>(ed, "spriteControl"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            ed.SaveData();
            Assert.Contains(" db 1,8" + NL + " db 001H" + NL, File.ReadAllText(Path.Combine(dir, "draw.inc")));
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
            Ide.Call(offset, "OnLeave", EventArgs.Empty);
            Ide.Field<NumericUpDown>(frm, "widthUpDown").Value = 2;
            Ide.Field<NumericUpDown>(frm, "heightUpDown").Value = 3;
            Click(frm, "importButton");

            Assert.True(ed.Changed);
            Assert.Equal(1, ed.spriteList.Count);
            var s = ed.spriteList.getSprite(0);
            Assert.Equal(2, s.width);
            Assert.Equal(3, s.height);
            for (int y = 0; y < 3; y++)
                for (int x = 0; x < 2; x++)
                    Assert.Equal(bytes[1 + y * 2 + x], s.data[x, y]);
            Assert.Contains(" db 2,3" + NL + " db 001H,002H" + NL + " db 043H,084H" + NL + " db 0C5H,006H" + NL, ed.getIncFile());
        }
    }
}
