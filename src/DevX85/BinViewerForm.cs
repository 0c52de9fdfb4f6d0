using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevX85.Controls;

namespace DevX85 {
    /// <summary>
    /// Import window of the sprite editor. It shows a block of a binary file as PMD 85 graphics:
    /// width bytes per row from the offset on, one byte is 6 pixels with bit 0 leftmost, and bits 6
    /// and 7 are kept as the sprite's colour attribute. The block is imported as a new sprite.
    /// </summary>
    public class BinViewerForm : Form {

        private GfxEditor editor;
        private byte[] bin = new byte[0];
        private Button openButton;
        private Button importButton;
        private Label fileLabel;
        private NumericUpDown offsetUpDown;
        private NumericUpDown widthUpDown;
        private NumericUpDown heightUpDown;
        private FastRenderControl view;

        public BinViewerForm(GfxEditor editor) {
            this.editor = editor;
            InitializeComponent();
            var t = Globals.currentTheme;
            BackColor = t.BackColor;
            ForeColor = t.ControlTextColor;
            foreach (var n in new[] { offsetUpDown, widthUpDown, heightUpDown }) {
                n.BackColor = t.BackColor;
                n.ForeColor = t.ControlTextColor;
            }
        }

        public void LoadFile(string fileName) {
            bin = File.ReadAllBytes(fileName);
            fileLabel.Text = Path.GetFileName(fileName) + " (" + bin.Length + " B)";
            offsetUpDown.Maximum = Math.Max(0, bin.Length - 1);
            redraw();
        }

        /// <summary>
        /// The shown block as a sprite: data[x, y] is the byte at offset + y * width + x; bytes past
        /// the end of the file are 0.
        /// </summary>
        private Sprite makeSprite() {
            var s = new Sprite();
            s.clear();
            int offset = (int)offsetUpDown.Value;
            s.Name = "BIN" + offset.ToString("X4");
            s.width = (int)widthUpDown.Value;
            s.height = (int)heightUpDown.Value;
            for (int y = 0; y < s.height; y++)
                for (int x = 0; x < s.width; x++) {
                    int i = offset + y * s.width + x;
                    s.data[x, y] = i < bin.Length ? bin[i] : (byte)0;
                }
            return s;
        }

        private void redraw() {
            var s = makeSprite();
            int sc = Math.Max(1, Math.Min(view.Width / s.pixelwidth, view.Height / s.height));
            using (Graphics g = Graphics.FromImage(view.BMP)) {
                g.Clear(Globals.currentTheme.ControlColor);
                for (int x = 0; x < s.pixelwidth; x++)
                    for (int y = 0; y < s.height; y++)
                        g.FillRectangle(s.getPixelBrush(x, y), x * sc, y * sc, sc, sc);
            }
            view.Invalidate();
        }

        private void openButton_Click(object sender, EventArgs e) {
            using (var dlg = new OpenFileDialog { Title = "Otevřít binární soubor", Filter = "Binární soubory (*.bin)|*.bin|Všechny soubory (*.*)|*.*" }) {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    LoadFile(dlg.FileName);
            }
        }

        private void importButton_Click(object sender, EventArgs e) {
            if (bin.Length == 0)
                return;
            editor.spriteList.AddSprite(makeSprite());
            editor.Changed = true;
        }

        private void valueChanged(object sender, EventArgs e) {
            // The arrows of the offset move by one row of the block.
            offsetUpDown.Increment = widthUpDown.Value;
            redraw();
        }

        private NumericUpDown addUpDown(FlowLayoutPanel bar, string text, int min, int max, int value) {
            bar.Controls.Add(new Label { Text = text, AutoSize = true, Margin = new Padding(6, 8, 0, 0) });
            var n = new NumericUpDown { Minimum = min, Maximum = max, Value = value, Width = 70, Margin = new Padding(3, 5, 3, 0) };
            n.ValueChanged += valueChanged;
            // Mono loses a single edit made after the field has been set, so the shown text is
            // taken when the field is left.
            n.Leave += (s, e) => { decimal v; if (decimal.TryParse(n.Text, out v)) n.Value = Math.Max(n.Minimum, Math.Min(n.Maximum, v)); };
            bar.Controls.Add(n);
            return n;
        }

        private void InitializeComponent() {
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34, WrapContents = false };
            view = new FastRenderControl { Dock = DockStyle.Fill, BackColor = Color.Teal };
            view.Resize += (s, e) => redraw();
            openButton = new Button { Text = "Otevřít...", AutoSize = true };
            openButton.Click += openButton_Click;
            bar.Controls.Add(openButton);
            offsetUpDown = addUpDown(bar, "Posun", 0, 0, 0);
            widthUpDown = addUpDown(bar, "Šířka (bajtů)", 1, Sprite.MAX_WIDTH, 1);
            heightUpDown = addUpDown(bar, "Výška", 1, Sprite.MAX_HEIGHT, 8);
            importButton = new Button { Text = "Importovat", AutoSize = true };
            importButton.Click += importButton_Click;
            bar.Controls.Add(importButton);
            fileLabel = new Label { Text = "Není otevřen žádný soubor", AutoSize = true, Margin = new Padding(6, 8, 0, 0) };
            bar.Controls.Add(fileLabel);
            // The view is added first, so the bar docks at the top and the view fills the rest.
            Controls.Add(view);
            Controls.Add(bar);
            ClientSize = new Size(720, 480);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Import binárních dat";
        }
    }
}
