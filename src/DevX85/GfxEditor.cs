/*
 * Provides a sprite editor form. It keeps the project's sprites in a SpriteList and shows the
 * selected one as an enlarged pixel grid on a FastRenderControl, where the mouse and toolbar
 * buttons edit it. Selecting a sprite goes through SetCurrentSprite, which copies its properties
 * into the side panel; the panel's handlers then write edits back into currentSprite and set
 * Changed. spriteToBitmap draws the canvas into the control's backing bitmap at a square scale
 * from computeScale, and mouse edits repaint only the touched cells. LoadData and SaveData read
 * and write a binary project file, and SaveData also writes an assembler include file next to it,
 * built by getIncFile.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using DevX85;
using DevX85.ColoredScrollbar;
using DevX85.Controls;

namespace DevX85 {
    /// <summary>
    /// Editor form that uses FileName, Changed and setTheme inherited from FormEditor.
    /// </summary>
    public class GfxEditor : FormEditor {


        /// <summary>
        /// Holds the project's sprites; its order is the order of IDs, table entries and sprite
        /// text in the include file and of sprites in the project file.
        /// </summary>
        public SpriteList spriteList;

        private System.ComponentModel.IContainer components;
        private ColoredScrollBar coloredScrollBar;
        private NumericUpDown idOffsetUpDown;
        private CheckBox idcheckBox;
        private CheckBox tableCheckBox;
        private Button deleteButton;
        private ImageList imageList;
        private Button addButton;
        private Button cloneButton;
        private TextBox tbText;
        private ToolTip toolTip;
        private Button leftButton;
        private Button rightButton;
        private Button upButton;
        private Button downButton;
        private Button mirrorhButton;
        private Button mirrorvButton;
        private Button blackWhiteButton;
        private FastRenderControl spriteControl;
        private Panel panel1;
        private Panel panelWhite;
        private Panel panelMagenta;
        private Panel panelBlue;
        private Panel panelCyan;
        private Panel panelYellow;
        private Panel panelGreen;
        private Panel panelRed;
        private Button pasteButton;
        private Button copyButton;
        private CheckBox showTextData;
        private CheckBox drawModeCheckBox;
        private Panel panel2;
        private CheckBox modeCheckBox;
        private CheckBox colorCheckBox;
        private CheckBox heightCheckBox;
        private CheckBox widthCheckBox;
        private Label label4;
        private ComboBox exportComboBox;
        private CheckBox maskCheckBox;
        private TextBox tbName;
        private NumericUpDown hControl;
        private Label label2;
        private NumericUpDown wControl;
        private Label label3;
        private Label Label1;
        private CheckBox colorModecheckBox;
        private CheckBox showBlackColorCheckBox;
        private CheckBox gridCheckBox;
        private Button importButton;

        /// <summary>
        /// Cell size in screen pixels for one sprite pixel, set by computeScale; after it runs the
        /// two are equal and at least 1, which is why the drawing code multiplies y by sdx.
        /// </summary>
        private int sdx, sdy;
        /// <summary>
        /// Palette value taken from the Tag of the clicked colour panel and applied by left-button
        /// drawing.
        /// </summary>
        private int colorIndex;
        /// <summary>
        /// Mirror the table and ID checkboxes; getIncFile reads them and SaveData writes them to
        /// the project file.
        /// </summary>
        private bool genTable, genId;

        /// <summary>
        /// Sprite shown on the canvas; null when nothing is selected, and the handlers that edit it
        /// check for that first.
        /// </summary>
        private Sprite currentSprite;

        /// <summary>
        /// List item that carries a Sprite and shows its name.
        /// </summary>
        public class SpriteItem : ListViewItem {
            public Sprite sprite;
            public SpriteItem() {
            }
            public SpriteItem(Sprite spr) {
                sprite = spr;
                this.Text = spr.Name;
                ImageIndex = 6;
            }


            /// <summary>
            /// Returns a new item with the same text but a new empty Sprite, not a copy of this
            /// item's sprite.
            /// </summary>
            public override object Clone() {
                return new SpriteItem(new Sprite()) { Text = this.Text };
            }

        }

        public GfxEditor() {
            InitializeComponent();
            // Adds one Exporter per exportKey value, in ascending enum value order, and stops at
            // EX_CLOGO, so that value and all later ones are left out. SetCurrentSprite later
            // finds a sprite's exporter in this list by getKey.
            foreach (Exporter.exportKey key in Enum.GetValues(typeof(Exporter.exportKey))) {
                if (key == Exporter.exportKey.EX_CLOGO) break;
                exportComboBox.Items.Add(Exporter.getExporter(key));
            }
        }


        /// <summary>
        /// Reads the project file written by SaveData: an Int32 sprite count, each sprite's own
        /// data, then tagged options ('t' followed by a bool; 'i' followed by a bool and a UInt16
        /// offset) until the end of the stream. Any exception stops loading, with a message unless
        /// the file is empty, and keeps whatever was read so far.
        /// </summary>
        public override void LoadData() {
            // Clearing first means sprites from an earlier file never mix with a failed or partial
            // load.
            spriteList.Clear();

            try {

                using (var reader = new BinaryReader(new FileStream(this.FileName, FileMode.Open))) {
                    // The count comes first; a truncated file throws inside the loop, and the
                    // catch keeps the sprites added so far.
                    int count = reader.ReadInt32();
                    for (int i = 0; i < count; i++) {
                        var spr = new Sprite();
                        spr.load(reader);
                        var item = new SpriteItem(spr);
                        item.Position = new Point(100, 100);
                        spriteList.AddSprite(spr);
                        // The first loaded sprite becomes current so the canvas and side panel
                        // show it; with a count of 0 nothing is selected.
                        if (i == 0)
                            SetCurrentSprite(spr);
                    }
                    // PeekChar returns -1 at the end of the stream, which ends the option tags; a
                    // character other than 't' or 'i' is consumed and skipped.
                    while (reader.PeekChar() != -1) {
                        char c = reader.ReadChar();
                        switch (c) {
                            case 't': {
                                    genTable = reader.ReadBoolean();
                                    // Setting the checkbox fires its handler, which sets Changed;
                                    // the assignment at the end of the method clears it again.
                                    tableCheckBox.Checked = genTable;
                                    break;
                                }
                            case 'i':
                                genId = reader.ReadBoolean();
                                idcheckBox.Checked = genId;
                                // Read after the bool, the same order in which SaveData writes
                                // them.
                                idOffsetUpDown.Value = reader.ReadUInt16();

                                break;
                        }
                    }
                }
            } catch (Exception ex) {
                // A new file is empty and loads as no sprites, without a message. A missing file
                // is reported like any other load error.
                FileInfo file = new FileInfo(this.FileName);
                if (!file.Exists || file.Length > 0)
                    MessageBox.Show("Soubor " + Path.GetFileName(this.FileName) + " nelze celý načíst: " + ex.Message, "Chyba");
            }

            // Reset last because filling the controls above fires handlers that mark the editor
            // changed.
            Changed = false;
        }



        /// <summary>
        /// Builds the include text from two header comment lines, optional EQU lines, an optional
        /// word table, and each sprite's own text from Sprite.ToString. Example with offset 10 and
        /// sprites A, B, C: ID_A EQU 10, ID_B EQU 11, ID_C EQU 12; with the table on and a file
        /// named gfx.spr, a label GFX: follows, then DW A, DW B, DW C.
        /// </summary>
        public String getIncFile() {
            var sb = new StringBuilder();
            sb.AppendLine("; Tento soubor je automaticky vygenerován při překladu");
            sb.AppendLine("; Zdrojovým souborem je " + Path.GetFileName(this.FileName));

            if (genId) {
                // id tabulka
                for (int i = 0; i < spriteList.Count; i++) {
                    // An ID is the list position plus the offset, so IDs follow the list order at
                    // the time of the call.
                    var id = i + (int)idOffsetUpDown.Value;
                    sb.AppendLine("ID_" + spriteList.getSprite(i).Name + "      EQU    " + id.ToString());
                }
            }
            if (genTable) {
                // The table label is the project file name without its extension, in upper case.
                sb.AppendLine(Path.GetFileNameWithoutExtension(this.FileName).ToUpper() + ":");
                for (int i = 0; i < spriteList.Count; i++) {
                    sb.AppendLine("        DW    " + spriteList.getSprite(i).Name);
                }
            }
            // Sprite data is always appended, whatever the two options are.
            for (int i = 0; i < spriteList.Count; i++) {
                sb.Append(spriteList.getSprite(i).ToString());
            }

            return sb.ToString();
        }

      

        /// <summary>
        /// Writes the format LoadData reads: an Int32 count, each sprite's save data, then the 't'
        /// and 'i' option tags. It then writes getIncFile's text to the same path with the
        /// extension .inc.
        /// </summary>
        public override void SaveData() {
            using (var writer = new BinaryWriter(new FileStream(this.FileName, FileMode.Create))) {
                writer.Write(spriteList.Count);
                for (int i = 0; i < spriteList.Count; i++) {
                    spriteList.getSprite(i).save(writer);
                }
                // Chars are written with the writer's default encoding, the same one LoadData's
                // BinaryReader uses.
                writer.Write('t');   // -- generování tabulky
                writer.Write(genTable);
                writer.Write('i');   // -- generování id do tabulky
                writer.Write(genId);
                // The offset is stored as UInt16, which holds the control's whole 0..65535 range, to
                // match the ReadUInt16 in LoadData.
                writer.Write((ushort)idOffsetUpDown.Value);

                writer.Close();
            }

            // File.CreateText replaces an existing .inc file.
            using (TextWriter writer = File.CreateText(Path.ChangeExtension(this.FileName, "inc"))) {
                writer.Write(getIncFile());
                writer.Close();
            }
           

            Changed = false;
        }



        /// <summary>
        /// Applies theme colours to the name, size, offset and export controls, while the text view
        /// keeps fixed colours. The canvas is redrawn because spriteToBitmap fills its background
        /// from Globals.currentTheme.
        /// </summary>
        public override void setTheme(Theme t) {
            base.setTheme(t);
            tbName.BackColor = t.BackColor;
            tbName.ForeColor = t.ControlTextColor;
            exportComboBox.BackColor = t.BackColor;
            exportComboBox.ForeColor = t.ControlTextColor;
            tbText.BackColor = Color.Teal;
            tbText.ForeColor = Color.LightGray;
            wControl.BackColor = t.BackColor;
            hControl.BackColor = t.BackColor;
            wControl.ForeColor = t.ControlTextColor;
            hControl.ForeColor = t.ControlTextColor;
            exportComboBox.BackColor = t.BackColor;
            exportComboBox.ForeColor = t.ControlTextColor;
            idOffsetUpDown.BackColor = t.BackColor;
            spriteToBitmap();
        }

        /// <summary>
        /// Raised by the list when its selection changes, and hands the chosen sprite to
        /// SetCurrentSprite.
        /// </summary>
        private void spriteList_SelectItem(object sender, int newindex, Sprite sprite) {
            this.SetCurrentSprite(sprite);
        }

        /// <summary>
        /// Copies the sprite's properties into the side panel and redraws. Setting the controls
        /// fires their change handlers, which write into currentSprite and set Changed. So
        /// currentSprite is assigned first, and the handlers write the new sprite's own values back
        /// into it. Changed is saved and restored, so selecting a sprite doesn't mark the project
        /// modified.
        /// </summary>
        private void SetCurrentSprite(Sprite sprite) {
            var changed = Changed;
            currentSprite = sprite;
            if (sprite != null) {


                tbName.Text = sprite.Name;
                // NumericUpDown.Value throws if the width is outside 1..48 or the height outside
                // 1..256, the ranges set in InitializeComponent.
                wControl.Value = sprite.width;
                hControl.Value = sprite.height;
                modeCheckBox.Checked = sprite.mode == Sprite.MODE8;
                colorCheckBox.Checked = sprite.useColors;
                maskCheckBox.Checked = sprite.useMask;
                widthCheckBox.Checked = sprite.exportWidth;
                heightCheckBox.Checked = sprite.exportHeight;
                // If no exporter in the combo has the sprite's export key, the previous selection
                // stays.
                for (int i = 0; i < exportComboBox.Items.Count; i++)
                    if (((Exporter)exportComboBox.Items[i]).getKey() == sprite.export) {
                        exportComboBox.SelectedIndex = i;
                        break;
                    }
            }
            spriteToBitmap();
            updateTextData();

            Changed = changed;

        }


        /// <summary>
        /// Picks one integer scale that fits the whole sprite in the canvas, the smaller of the
        /// horizontal and vertical fits. Example: a 450x613 canvas and a 48x32 sprite give 9 and
        /// 19, so both become 9. A sprite larger than the canvas gives 0, which is raised to 1;
        /// with no sprite the previous scale stays, and the initial 0 also becomes 1.
        /// </summary>
        private void computeScale() {
            if (currentSprite != null) {
                sdx = spriteControl.Width / currentSprite.pixelwidth;
                sdy = spriteControl.Height / currentSprite.height;
                if (sdx < sdy) {
                    sdy = sdx;
                }
                else {
                    sdx = sdy;
                }
            }
            if (sdx == 0) {
                sdx = 1; sdy = 1;
            }
        }

        /// <summary>
        /// Redraws one sprite pixel into the canvas bitmap and invalidates only its rectangle, so
        /// an edit doesn't redraw the whole sprite.
        /// </summary>
        private void repaintPixel(int x, int y) {
            var r = new Rectangle(x * sdx, y * sdx, sdx, sdy);
            using (Graphics g = Graphics.FromImage(spriteControl.BMP)) {
                g.FillRectangle(currentSprite.getPixelBrush(x, y), r);
            }
            spriteControl.Invalidate(r);
        }

        private void repaintColorGroup(int x, int y) {
            // Rounds down to the 6-pixel-wide, 2-row block that holds the pixel. Example: x=14,
            // y=5 gives columns 12..17 and rows 4..5.
            var xp = (x / 6) * 6;
            var yp = y & ~1;
            var r = new Rectangle(xp * sdx, yp * sdx, 6 * sdx, 2 * sdy);
            using (Graphics g = Graphics.FromImage(spriteControl.BMP)) {
                for (int i = xp; i < xp + 6; i++) {
                    g.FillRectangle(currentSprite.getPixelBrush(i, yp), new Rectangle(i * sdx, yp * sdx, sdx, sdy));
                    // The second row is skipped when the block's first row is the sprite's last,
                    // as with an odd height.
                    if (yp + 1 < currentSprite.height)
                        g.FillRectangle(currentSprite.getPixelBrush(i, yp + 1), new Rectangle(i * sdx, (yp + 1) * sdx, sdx, sdy));

                }
            }
            spriteControl.Invalidate(r);
        }

        /// <summary>
        /// Redraws the whole canvas: the background, then one cell per sprite pixel, plus a grey
        /// outline per cell while the grid is on. The background is cleared even with no sprite, so
        /// an earlier image doesn't stay on screen. Any exception while drawing is swallowed, and
        /// the canvas keeps what was drawn up to that point.
        /// </summary>
        private void spriteToBitmap() {
            try {
                using (Graphics g = Graphics.FromImage(spriteControl.BMP)) {
                    using (Brush back = new SolidBrush(Globals.currentTheme.ControlColor))
                        g.FillRectangle(back, spriteControl.ClientRectangle);
                    if (currentSprite == null)
                        return;

                    this.computeScale();

                    // Columns run to pixelwidth, the same bound the mouse handlers check.
                    for (int x = 0; x < currentSprite.pixelwidth; x++) {
                        for (int y = 0; y < this.currentSprite.height; y++) {
                            var r = new Rectangle(x * sdx, y * sdx, sdx, sdy);
                            g.FillRectangle(currentSprite.getPixelBrush(x, y), r);
                            if (gridCheckBox.Checked)
                                g.DrawRectangle(Pens.Gray, r);
                        }

                    }


                    // Refresh repaints at once instead of waiting for a later paint message.
                    spriteControl.Refresh();
                }
            } catch (Exception) { }
        }



        /// <summary>
        /// computeScale depends on the canvas size, so a resize rescales and redraws.
        /// </summary>
        private void spriteControl_Resize(object sender, EventArgs e) {
            spriteToBitmap();
        }

        /// <summary>
        /// Shows or hides the text view and gives its width, plus a 20-pixel margin, to or from the
        /// canvas, and the resize then redraws the canvas. The text is refreshed when the view is
        /// shown because updateTextData leaves it empty while hidden.
        /// </summary>
        private void showTextData_CheckedChanged(object sender, EventArgs e) {
            if (showTextData.Checked) {
                showTextData.Text = "-";
                tbText.Visible = true;
                spriteControl.Width = this.Width - spriteControl.Location.X - tbText.Width - 20;
                updateTextData();
            }
            else {
                showTextData.Text = "+";
                tbText.Visible = false;
                spriteControl.Width = this.Width - spriteControl.Location.X - 20;
            }

        }



        private void colorSelected(object sender, MouseEventArgs e) {
            // If the Tag doesn't parse, TryParse sets colorIndex to 0.
            int.TryParse(((Panel)sender).Tag.ToString(), out colorIndex);
        }

        /// <summary>
        /// Maps the click to a sprite pixel and applies the tool for the button. Left sets the
        /// colour, and in draw mode also the pixel; right clears the pixel; middle writes the mask.
        /// Clicks outside the sprite are ignored.
        /// </summary>
        private void spriteControl_MouseDown(object sender, MouseEventArgs e) {
            if (null == currentSprite)
                return;
            if (sdx == 0 || sdy == 0)
                return;
            var xp = e.X / sdx;
            var yp = e.Y / sdy;
            if (xp >= currentSprite.pixelwidth || yp >= currentSprite.height)
                return;

            currentSprite.value(xp, yp);

            // Shift alone writes 0 to the mask; any other modifier state writes 1.
            var v = Control.ModifierKeys == Keys.Shift ? 0 : 1; // uložit hodnotu do masky ?
            Changed = true;
            switch (e.Button) {
                case MouseButtons.Left:
                    if (drawModeCheckBox.Checked) currentSprite.setPixel(xp, yp, 1);
                    currentSprite.setPixelColor(xp, yp, colorIndex);
                    // In 8-bit mode only the pixel is repainted; otherwise the whole 6x2 colour
                    // block around it is.
                    if (modeCheckBox.Checked)
                        repaintPixel(xp, yp);
                    else
                        repaintColorGroup(xp, yp);
                    break;
                case MouseButtons.Right:
                    currentSprite.setPixel(xp, yp, 0);
                    repaintPixel(xp, yp);
                    break;
                case MouseButtons.Middle:
                    currentSprite.setMaskPixel(xp, yp, v);
                    // Remembering the cell lets MouseMove skip writing the same mask cell again
                    // while the button is held.
                    lastxp = xp; lastyp = yp;
                    repaintPixel(xp, yp);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 8-bit mode disables the colour checkbox. Switching the mode redraws the list, the text
        /// and the canvas.
        /// </summary>
        private void modeCheckBox_CheckedChanged(object sender, EventArgs e) {
            colorCheckBox.Enabled = !modeCheckBox.Checked;
            if (currentSprite != null) {
                currentSprite.mode = modeCheckBox.Checked ? Sprite.MODE8 : Sprite.MODE6;
                this.Changed = true;
                currentSprite.changed = true;
                spriteList.Invalidate();
                updateTextData();
                spriteToBitmap();
            }
        }

        /// <summary>
        /// Stores the flag on the sprite, sets its changed flag and redraws the list and canvas.
        /// </summary>
        private void colorCheckBox_CheckedChanged(object sender, EventArgs e) {
            if (currentSprite != null) {
                currentSprite.useColors = colorCheckBox.Checked;
                currentSprite.changed = true;
                spriteList.Invalidate();
                spriteToBitmap();
                this.Changed = true;
            }
        }

        private void maskCheckBox_CheckedChanged(object sender, EventArgs e) {
            if (currentSprite != null) {
                currentSprite.useMask = maskCheckBox.Checked;
                currentSprite.changed = true;
                spriteList.Invalidate();
                spriteToBitmap();
                this.Changed = true;
            }
        }

        /// <summary>
        /// Focusing the canvas on hover gives it the keyboard input.
        /// </summary>
        private void spriteControl_MouseEnter(object sender, EventArgs e) {
            spriteControl.Focus();
        }

        /// <summary>
        /// Every shift and mirror button runs the same steps: change the sprite, redraw the canvas,
        /// text and list, then mark the editor changed.
        /// </summary>
        private void leftButton_Click(object sender, EventArgs e) {
            if (currentSprite != null) {
                currentSprite.moveLeft();
                spriteToBitmap();
                updateTextData();
                spriteList.Invalidate();
                this.Changed = true;
            }
        }

        /// <summary>
        /// The text stays empty while the view is hidden or nothing is selected, so Sprite.ToString
        /// runs only when its result is shown.
        /// </summary>
        private void updateTextData() {
            if (currentSprite == null || !tbText.Visible) {
                tbText.Text = "";
                return;
            }
            tbText.Text = currentSprite.ToString();

        }

        private void rightButton_Click(object sender, EventArgs e) {
            if (currentSprite != null) {
                currentSprite.moveRight();
                spriteToBitmap();
                updateTextData();
                spriteList.Invalidate();
                this.Changed = true;
            }
            
        }

        private void upButton_Click(object sender, EventArgs e) {
            if (currentSprite != null) {
                currentSprite.moveUp();
                spriteToBitmap();
                updateTextData();
                spriteList.Invalidate();
                this.Changed = true;
            }
        }

        private void downButton_Click(object sender, EventArgs e) {
            if (currentSprite != null) {
                currentSprite.moveDown();
                spriteToBitmap();
                updateTextData();
                spriteList.Invalidate();
                this.Changed = true;
            }
        }

        private void mirrorhButton_Click(object sender, EventArgs e) {
            if (currentSprite != null) {
                currentSprite.mirror();
                spriteToBitmap();
                updateTextData();
                spriteList.Invalidate();
                this.Changed = true;
            }
        }

        private void mirrorvButton_Click(object sender, EventArgs e) {
            if (currentSprite != null) {
                currentSprite.mirrorv();
                spriteToBitmap();
                updateTextData();
                spriteList.Invalidate();
                this.Changed = true;
            }
        }

        /// <summary>
        /// Every keystroke renames the sprite, re-sorts the list, calls EnsureVisibility and
        /// redraws the list.
        /// </summary>
        private void tbName_TextChanged(object sender, EventArgs e) {
            if (currentSprite != null) {
                currentSprite.Name = tbName.Text;
                currentSprite.changed = true;
                spriteList.sort();
                spriteList.EnsureVisibility();
                spriteList.Invalidate();
                this.Changed = true;
            }
        }

        /// <summary>
        /// Writes the new width into the sprite and redraws; this also runs when SetCurrentSprite
        /// fills the control.
        /// </summary>
        private void wControl_ValueChanged(object sender, EventArgs e) {
            if (currentSprite == null)
                return;
            currentSprite.width = (int)wControl.Value;
            currentSprite.changed = true;
            spriteToBitmap();
            this.Changed = true;
            updateTextData();
            spriteList.Invalidate();
        }

        private void idcheckBox_CheckedChanged(object sender, EventArgs e) {
            // The offset box can only be edited while IDs are generated.
            idOffsetUpDown.Enabled = idcheckBox.Checked;
            this.Changed = true;
            this.genId = idcheckBox.Checked;
        }

        /// <summary>
        /// Last cell written by the middle button; MouseMove uses it to skip repeated writes to the
        /// same cell.
        /// </summary>
        private int lastxp, lastyp;




        /// <summary>
        /// Marks the sprite changed and updates the list and text once when a stroke ends, not on
        /// every pixel.
        /// </summary>
        private void spriteControl_MouseUp(object sender, MouseEventArgs e) {
            if (currentSprite == null)
                return;
            currentSprite.changed = true;
            spriteList.Invalidate();
            updateTextData();
        }

        /// <summary>
        /// Calls clearAttribute, then redraws the list, canvas and text.
        /// </summary>
        private void blackWhiteButton_Click(object sender, EventArgs e) {
            if (currentSprite != null) {
                currentSprite.clearAttribute();
                spriteList.Invalidate();
                spriteToBitmap();
                updateTextData();
                this.Changed = true;
            }
        }

        private void pasteButton_Click(object sender, EventArgs e) {
            if (currentSprite != null) {
                currentSprite.paste();
                // SetCurrentSprite refills the side panel from the pasted data but restores the
                // old Changed value, so Changed is set to true only after it.
                SetCurrentSprite(currentSprite); // pro updatenutí sprite info
                spriteList.Invalidate();
                this.Changed = true;
            }
        }

        private void copyButton_Click(object sender, EventArgs e) {
            // Copying doesn't modify the sprite, so Changed is left alone.
            if (currentSprite != null)
                currentSprite.copy();
        }

        /// <summary>
        /// Works like the width handler, for the height, with the range 1..256.
        /// </summary>
        private void hControl_ValueChanged(object sender, EventArgs e) {
            if (currentSprite == null)
                return;
            currentSprite.height = (int)hControl.Value;
            currentSprite.changed = true;
            spriteToBitmap();
            this.Changed = true;
            updateTextData();
            spriteList.Invalidate();
        }

        /// <summary>
        /// Stores the chosen exporter's key on the sprite. Only the text view depends on it, so the
        /// canvas isn't redrawn.
        /// </summary>
        private void exportComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            if (currentSprite != null) {
                var exp = (Exporter)exportComboBox.SelectedItem;
                currentSprite.export = exp.getKey();
                updateTextData();
                this.Changed = true;
            }
        }

        /// <summary>
        /// The width and height export flags affect only the text output.
        /// </summary>
        private void widthCheckBox_CheckedChanged(object sender, EventArgs e) {
            if (currentSprite != null) {
                currentSprite.exportWidth = widthCheckBox.Checked;
                updateTextData();
                this.Changed = true;
            }
        }

        private void heightCheckBox_CheckedChanged(object sender, EventArgs e) {
            if (currentSprite != null) {
                currentSprite.exportHeight = heightCheckBox.Checked;
                updateTextData();
                this.Changed = true;
            }
        }

        private void addButton_Click(object sender, EventArgs e) {
            // The new default sprite is added without being selected here.
            this.spriteList.AddSprite(new Sprite());
            this.Changed = true;
        }

        private void deleteButton_Click(object sender, EventArgs e) {
            // Changed is set even if no sprite was selected.
            spriteList.RemoveSelectedSprite();
            this.Changed = true;
        }

        private void cloneButton_Click(object sender, EventArgs e) {
            if (null == currentSprite)
                return;
            // The clone is found again by reference after AddSprite and selected, so its position
            // in the list isn't assumed.
            var sprite = currentSprite.clone();
            spriteList.AddSprite(sprite);
            for (int i = 0; i < spriteList.Count; i++)
                if (spriteList.getSprite(i) == sprite)
                    spriteList.SelectedIndex = i;
            this.Changed = true;
        }

        private void idOffsetUpDown_ValueChanged(object sender, EventArgs e) {
            this.Changed = true;
        }

        private void tableCheckBox_CheckedChanged(object sender, EventArgs e) {
            // Only the include output depends on this flag.
            genTable = tableCheckBox.Checked;
            this.Changed = true;
        }

        /// <summary>
        /// The two tool buttons have AutoCheck off, and these two MouseDown handlers keep exactly
        /// one of them checked.
        /// </summary>
        private void drawModeCheckBox_MouseDown(object sender, MouseEventArgs e) {
            drawModeCheckBox.Checked = true;
            colorModecheckBox.Checked = false;
        }

        private void colorModecheckBox_MouseDown(object sender, MouseEventArgs e) {
            drawModeCheckBox.Checked = false;
            colorModecheckBox.Checked = true;
        }

        private void showBlackColorCheckBox_CheckedChanged(object sender, EventArgs e) {

        }

        private void showBlackColorCheckBox_MouseDown(object sender, MouseEventArgs e) {
            // AutoCheck is off, so the click toggles the box here. The flag is static on Sprite,
            // so it applies to every sprite's drawing.
            showBlackColorCheckBox.Checked = !showBlackColorCheckBox.Checked;
            Sprite.showBlackColor = showBlackColorCheckBox.Checked;
            spriteToBitmap();
        }

        private void gridCheckBox_CheckedChanged(object sender, EventArgs e) {
            // Redraws so the grid outlines appear or disappear.
            spriteToBitmap();
        }

        private void gridCheckBox_CheckStateChanged(object sender, EventArgs e) {
            spriteToBitmap();
        }

        private void importButton_Click(object sender, EventArgs e) {
            // Opens the binary viewer without blocking, owned by the main form, and passes this
            // editor to it.
            var frm = new BinViewerForm(this);
            frm.Owner = Globals.mainform;
            frm.Show();
        }

        private void showBlackColorCheckBox_CheckedChanged_1(object sender, EventArgs e) {

        }

        private void GfxEditor_Load(object sender, EventArgs e) {

        }

        /// <summary>
        /// Handles dragging with the same pixel mapping and tools as MouseDown; Changed was already
        /// set there when the button went down.
        /// </summary>
        private void spriteControl_MouseMove(object sender, MouseEventArgs e) {
            if (null == currentSprite)
                return;
            if (sdx == 0 || sdy == 0)
                return;
            var xp = e.X / sdx;
            var yp = e.Y / sdy;
            if (xp >= currentSprite.pixelwidth || yp >= currentSprite.height)
                return;


            switch (e.Button) {
                case MouseButtons.Left:
                    if (drawModeCheckBox.Checked) currentSprite.setPixel(xp, yp, 1);
                    currentSprite.setPixelColor(xp, yp, colorIndex);
                    if (modeCheckBox.Checked)
                        repaintPixel(xp, yp);
                    else
                        repaintColorGroup(xp, yp);
                    break;
                case MouseButtons.Right:
                    currentSprite.setPixel(xp, yp, 0);
                    repaintPixel(xp, yp);
                    break;
                case MouseButtons.Middle:
                    var v = Control.ModifierKeys == Keys.Shift ? 0 : 1; // uložit hodnotu do masky ?
                    if (lastxp != xp || lastyp != yp)
                        currentSprite.setMaskPixel(xp, yp, v);
                    lastxp = xp; lastyp = yp;
                    repaintPixel(xp, yp);
                    break;
                default:
                    break;
            }




        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Disposes the designer's component container, which holds the image list and the
            // tooltip.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GfxEditor));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.deleteButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.idOffsetUpDown = new System.Windows.Forms.NumericUpDown();
            this.idcheckBox = new System.Windows.Forms.CheckBox();
            this.tableCheckBox = new System.Windows.Forms.CheckBox();
            this.coloredScrollBar = new DevX85.ColoredScrollbar.ColoredScrollBar();
            this.spriteList = new DevX85.SpriteList();
            this.cloneButton = new System.Windows.Forms.Button();
            this.tbText = new System.Windows.Forms.TextBox();
            this.leftButton = new System.Windows.Forms.Button();
            this.rightButton = new System.Windows.Forms.Button();
            this.upButton = new System.Windows.Forms.Button();
            this.downButton = new System.Windows.Forms.Button();
            this.mirrorhButton = new System.Windows.Forms.Button();
            this.mirrorvButton = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.blackWhiteButton = new System.Windows.Forms.Button();
            this.showTextData = new System.Windows.Forms.CheckBox();
            this.pasteButton = new System.Windows.Forms.Button();
            this.copyButton = new System.Windows.Forms.Button();
            this.drawModeCheckBox = new System.Windows.Forms.CheckBox();
            this.colorModecheckBox = new System.Windows.Forms.CheckBox();
            this.showBlackColorCheckBox = new System.Windows.Forms.CheckBox();
            this.gridCheckBox = new System.Windows.Forms.CheckBox();
            this.importButton = new System.Windows.Forms.Button();
            this.spriteControl = new DevX85.Controls.FastRenderControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelWhite = new System.Windows.Forms.Panel();
            this.panelMagenta = new System.Windows.Forms.Panel();
            this.panelBlue = new System.Windows.Forms.Panel();
            this.panelCyan = new System.Windows.Forms.Panel();
            this.panelYellow = new System.Windows.Forms.Panel();
            this.panelGreen = new System.Windows.Forms.Panel();
            this.panelRed = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.modeCheckBox = new System.Windows.Forms.CheckBox();
            this.colorCheckBox = new System.Windows.Forms.CheckBox();
            this.heightCheckBox = new System.Windows.Forms.CheckBox();
            this.widthCheckBox = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.exportComboBox = new System.Windows.Forms.ComboBox();
            this.maskCheckBox = new System.Windows.Forms.CheckBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.hControl = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.wControl = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.idOffsetUpDown)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wControl)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "drawtool.png");
            this.imageList.Images.SetKeyName(1, "colortool.png");
            this.imageList.Images.SetKeyName(2, "decolortool.png");
            this.imageList.Images.SetKeyName(3, "paste.png");
            this.imageList.Images.SetKeyName(4, "blackcolortool.png");
            this.imageList.Images.SetKeyName(5, "grid.png");
            this.imageList.Images.SetKeyName(6, "eye.png");
            // 
            // deleteButton
            // 
            this.deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.deleteButton.Font = new System.Drawing.Font("Wingdings", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.deleteButton.ImageIndex = 1;
            this.deleteButton.Location = new System.Drawing.Point(48, 12);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.deleteButton.Size = new System.Drawing.Size(32, 32);
            this.deleteButton.TabIndex = 76;
            this.deleteButton.Text = "û";
            this.toolTip.SetToolTip(this.deleteButton, "Smazat");
            this.deleteButton.UseCompatibleTextRendering = true;
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // addButton
            // 
            this.addButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.addButton.ImageIndex = 0;
            this.addButton.Location = new System.Drawing.Point(12, 12);
            this.addButton.Margin = new System.Windows.Forms.Padding(0);
            this.addButton.Name = "addButton";
            this.addButton.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.addButton.Size = new System.Drawing.Size(32, 32);
            this.addButton.TabIndex = 75;
            this.addButton.Text = "+";
            this.toolTip.SetToolTip(this.addButton, "Nový sprite");
            this.addButton.UseCompatibleTextRendering = true;
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // idOffsetUpDown
            // 
            this.idOffsetUpDown.Enabled = false;
            this.idOffsetUpDown.Location = new System.Drawing.Point(206, 29);
            this.idOffsetUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.idOffsetUpDown.Name = "idOffsetUpDown";
            this.idOffsetUpDown.Size = new System.Drawing.Size(54, 20);
            this.idOffsetUpDown.TabIndex = 74;
            this.idOffsetUpDown.ValueChanged += new System.EventHandler(this.idOffsetUpDown_ValueChanged);
            // 
            // idcheckBox
            // 
            this.idcheckBox.AutoSize = true;
            this.idcheckBox.Location = new System.Drawing.Point(123, 30);
            this.idcheckBox.Name = "idcheckBox";
            this.idcheckBox.Size = new System.Drawing.Size(78, 17);
            this.idcheckBox.TabIndex = 73;
            this.idcheckBox.Text = "První id od";
            this.toolTip.SetToolTip(this.idcheckBox, "První id v tabulce začne od jiné hodnoty");
            this.idcheckBox.UseVisualStyleBackColor = true;
            this.idcheckBox.CheckedChanged += new System.EventHandler(this.idcheckBox_CheckedChanged);
            // 
            // tableCheckBox
            // 
            this.tableCheckBox.Location = new System.Drawing.Point(123, 12);
            this.tableCheckBox.Name = "tableCheckBox";
            this.tableCheckBox.Size = new System.Drawing.Size(137, 18);
            this.tableCheckBox.TabIndex = 72;
            this.tableCheckBox.Text = "id tabulka";
            this.toolTip.SetToolTip(this.tableCheckBox, "Generuje tabulku symbolů (např. id_SPRITE EQU 1)");
            this.tableCheckBox.UseVisualStyleBackColor = true;
            this.tableCheckBox.CheckedChanged += new System.EventHandler(this.tableCheckBox_CheckedChanged);
            // 
            // coloredScrollBar
            // 
            this.coloredScrollBar.ActiveColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(203)))), ((int)(((byte)(241)))));
            this.coloredScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.coloredScrollBar.BackColor = System.Drawing.Color.Black;
            this.coloredScrollBar.Location = new System.Drawing.Point(139, 56);
            this.coloredScrollBar.Maximum = 0;
            this.coloredScrollBar.Name = "coloredScrollBar";
            this.coloredScrollBar.Padding = new System.Windows.Forms.Padding(1);
            this.coloredScrollBar.PageSize = 614;
            this.coloredScrollBar.Size = new System.Drawing.Size(17, 614);
            this.coloredScrollBar.SmallChanges = 1;
            this.coloredScrollBar.TabIndex = 5;
            this.coloredScrollBar.Value = 0;
            this.coloredScrollBar.Vertical = true;
            // 
            // spriteList
            // 
            this.spriteList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.spriteList.BackColor = System.Drawing.Color.DimGray;
            this.spriteList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.spriteList.Location = new System.Drawing.Point(12, 56);
            this.spriteList.Name = "spriteList";
            this.spriteList.SelectedIndex = -1;
            this.spriteList.Size = new System.Drawing.Size(128, 614);
            this.spriteList.TabIndex = 4;
            this.spriteList.TileSize = 128;
            this.spriteList.VerticalScrollBar = this.coloredScrollBar;
            this.spriteList.SelectItem += new DevX85.SpriteList.SelectItemHandler(this.spriteList_SelectItem);
            // 
            // cloneButton
            // 
            this.cloneButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cloneButton.Font = new System.Drawing.Font("Wingdings", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.cloneButton.ImageIndex = 1;
            this.cloneButton.Location = new System.Drawing.Point(84, 12);
            this.cloneButton.Name = "cloneButton";
            this.cloneButton.Size = new System.Drawing.Size(32, 32);
            this.cloneButton.TabIndex = 78;
            this.cloneButton.Text = "4";
            this.toolTip.SetToolTip(this.cloneButton, "Klonovat");
            this.cloneButton.UseCompatibleTextRendering = true;
            this.cloneButton.UseVisualStyleBackColor = true;
            this.cloneButton.Click += new System.EventHandler(this.cloneButton_Click);
            // 
            // tbText
            // 
            this.tbText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbText.BackColor = System.Drawing.Color.Teal;
            this.tbText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbText.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tbText.Location = new System.Drawing.Point(805, 57);
            this.tbText.Multiline = true;
            this.tbText.Name = "tbText";
            this.tbText.ReadOnly = true;
            this.tbText.Size = new System.Drawing.Size(363, 613);
            this.tbText.TabIndex = 80;
            this.tbText.WordWrap = false;
            // 
            // leftButton
            // 
            this.leftButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.leftButton.Font = new System.Drawing.Font("Wingdings", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.leftButton.ImageIndex = 0;
            this.leftButton.Location = new System.Drawing.Point(349, 29);
            this.leftButton.Margin = new System.Windows.Forms.Padding(0);
            this.leftButton.Name = "leftButton";
            this.leftButton.Size = new System.Drawing.Size(24, 24);
            this.leftButton.TabIndex = 81;
            this.leftButton.Text = "ç";
            this.toolTip.SetToolTip(this.leftButton, "Posunout o 1 px");
            this.leftButton.UseCompatibleTextRendering = true;
            this.leftButton.UseVisualStyleBackColor = true;
            this.leftButton.Click += new System.EventHandler(this.leftButton_Click);
            // 
            // rightButton
            // 
            this.rightButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rightButton.Font = new System.Drawing.Font("Wingdings", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.rightButton.ImageIndex = 0;
            this.rightButton.Location = new System.Drawing.Point(373, 29);
            this.rightButton.Margin = new System.Windows.Forms.Padding(0);
            this.rightButton.Name = "rightButton";
            this.rightButton.Size = new System.Drawing.Size(24, 24);
            this.rightButton.TabIndex = 81;
            this.rightButton.Text = "è";
            this.toolTip.SetToolTip(this.rightButton, "Posunout o 1 px");
            this.rightButton.UseCompatibleTextRendering = true;
            this.rightButton.UseVisualStyleBackColor = true;
            this.rightButton.Click += new System.EventHandler(this.rightButton_Click);
            // 
            // upButton
            // 
            this.upButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.upButton.Font = new System.Drawing.Font("Wingdings", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.upButton.ImageIndex = 0;
            this.upButton.Location = new System.Drawing.Point(397, 29);
            this.upButton.Margin = new System.Windows.Forms.Padding(0);
            this.upButton.Name = "upButton";
            this.upButton.Size = new System.Drawing.Size(24, 24);
            this.upButton.TabIndex = 81;
            this.upButton.Text = "é";
            this.toolTip.SetToolTip(this.upButton, "Posunout o 1 px");
            this.upButton.UseCompatibleTextRendering = true;
            this.upButton.UseVisualStyleBackColor = true;
            this.upButton.Click += new System.EventHandler(this.upButton_Click);
            // 
            // downButton
            // 
            this.downButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.downButton.Font = new System.Drawing.Font("Wingdings", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.downButton.ImageIndex = 0;
            this.downButton.Location = new System.Drawing.Point(421, 29);
            this.downButton.Margin = new System.Windows.Forms.Padding(0);
            this.downButton.Name = "downButton";
            this.downButton.Size = new System.Drawing.Size(24, 24);
            this.downButton.TabIndex = 81;
            this.downButton.Text = "ê";
            this.toolTip.SetToolTip(this.downButton, "Posunout o 1 px");
            this.downButton.UseCompatibleTextRendering = true;
            this.downButton.UseVisualStyleBackColor = true;
            this.downButton.Click += new System.EventHandler(this.downButton_Click);
            // 
            // mirrorhButton
            // 
            this.mirrorhButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mirrorhButton.Font = new System.Drawing.Font("Wingdings", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.mirrorhButton.ImageIndex = 0;
            this.mirrorhButton.Location = new System.Drawing.Point(445, 29);
            this.mirrorhButton.Margin = new System.Windows.Forms.Padding(0);
            this.mirrorhButton.Name = "mirrorhButton";
            this.mirrorhButton.Size = new System.Drawing.Size(24, 24);
            this.mirrorhButton.TabIndex = 81;
            this.mirrorhButton.Text = "ó";
            this.toolTip.SetToolTip(this.mirrorhButton, "Zrcadlit");
            this.mirrorhButton.UseCompatibleTextRendering = true;
            this.mirrorhButton.UseVisualStyleBackColor = true;
            this.mirrorhButton.Click += new System.EventHandler(this.mirrorhButton_Click);
            // 
            // mirrorvButton
            // 
            this.mirrorvButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mirrorvButton.Font = new System.Drawing.Font("Wingdings", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.mirrorvButton.ImageIndex = 0;
            this.mirrorvButton.Location = new System.Drawing.Point(469, 29);
            this.mirrorvButton.Margin = new System.Windows.Forms.Padding(0);
            this.mirrorvButton.Name = "mirrorvButton";
            this.mirrorvButton.Size = new System.Drawing.Size(24, 24);
            this.mirrorvButton.TabIndex = 81;
            this.mirrorvButton.Text = "ô";
            this.toolTip.SetToolTip(this.mirrorvButton, "Zrcadlit");
            this.mirrorvButton.UseCompatibleTextRendering = true;
            this.mirrorvButton.UseVisualStyleBackColor = true;
            this.mirrorvButton.Click += new System.EventHandler(this.mirrorvButton_Click);
            // 
            // blackWhiteButton
            // 
            this.blackWhiteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.blackWhiteButton.Font = new System.Drawing.Font("Wingdings", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.blackWhiteButton.ImageKey = "decolortool.png";
            this.blackWhiteButton.ImageList = this.imageList;
            this.blackWhiteButton.Location = new System.Drawing.Point(565, 29);
            this.blackWhiteButton.Margin = new System.Windows.Forms.Padding(0);
            this.blackWhiteButton.Name = "blackWhiteButton";
            this.blackWhiteButton.Size = new System.Drawing.Size(24, 24);
            this.blackWhiteButton.TabIndex = 81;
            this.toolTip.SetToolTip(this.blackWhiteButton, "Odbarvit");
            this.blackWhiteButton.UseCompatibleTextRendering = true;
            this.blackWhiteButton.UseVisualStyleBackColor = true;
            this.blackWhiteButton.Click += new System.EventHandler(this.blackWhiteButton_Click);
            // 
            // showTextData
            // 
            this.showTextData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.showTextData.Appearance = System.Windows.Forms.Appearance.Button;
            this.showTextData.Checked = true;
            this.showTextData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showTextData.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.showTextData.Location = new System.Drawing.Point(1144, 29);
            this.showTextData.Name = "showTextData";
            this.showTextData.Size = new System.Drawing.Size(24, 24);
            this.showTextData.TabIndex = 92;
            this.showTextData.Text = "-";
            this.toolTip.SetToolTip(this.showTextData, "Skrýt/zobrazit textovou reprezentaci");
            this.showTextData.UseVisualStyleBackColor = true;
            this.showTextData.CheckedChanged += new System.EventHandler(this.showTextData_CheckedChanged);
            // 
            // pasteButton
            // 
            this.pasteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pasteButton.Font = new System.Drawing.Font("Wingdings 2", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.pasteButton.ImageIndex = 3;
            this.pasteButton.ImageList = this.imageList;
            this.pasteButton.Location = new System.Drawing.Point(613, 29);
            this.pasteButton.Margin = new System.Windows.Forms.Padding(0);
            this.pasteButton.Name = "pasteButton";
            this.pasteButton.Size = new System.Drawing.Size(24, 24);
            this.pasteButton.TabIndex = 81;
            this.toolTip.SetToolTip(this.pasteButton, "Vložit ze schránky");
            this.pasteButton.UseCompatibleTextRendering = true;
            this.pasteButton.UseVisualStyleBackColor = true;
            this.pasteButton.Click += new System.EventHandler(this.pasteButton_Click);
            // 
            // copyButton
            // 
            this.copyButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.copyButton.Font = new System.Drawing.Font("Wingdings 2", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.copyButton.ImageIndex = 0;
            this.copyButton.Location = new System.Drawing.Point(589, 29);
            this.copyButton.Margin = new System.Windows.Forms.Padding(0);
            this.copyButton.Name = "copyButton";
            this.copyButton.Size = new System.Drawing.Size(24, 24);
            this.copyButton.TabIndex = 81;
            this.copyButton.Text = "";
            this.toolTip.SetToolTip(this.copyButton, "Kopírovat sprite do schránky");
            this.copyButton.UseCompatibleTextRendering = true;
            this.copyButton.UseVisualStyleBackColor = true;
            this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
            // 
            // drawModeCheckBox
            // 
            this.drawModeCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.drawModeCheckBox.AutoCheck = false;
            this.drawModeCheckBox.Checked = true;
            this.drawModeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.drawModeCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.drawModeCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.drawModeCheckBox.Font = new System.Drawing.Font("Wingdings", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.drawModeCheckBox.ImageKey = "drawtool.png";
            this.drawModeCheckBox.ImageList = this.imageList;
            this.drawModeCheckBox.Location = new System.Drawing.Point(493, 29);
            this.drawModeCheckBox.Margin = new System.Windows.Forms.Padding(0);
            this.drawModeCheckBox.Name = "drawModeCheckBox";
            this.drawModeCheckBox.Size = new System.Drawing.Size(24, 24);
            this.drawModeCheckBox.TabIndex = 92;
            this.toolTip.SetToolTip(this.drawModeCheckBox, "Kreslení");
            this.drawModeCheckBox.UseCompatibleTextRendering = true;
            this.drawModeCheckBox.UseVisualStyleBackColor = true;
            this.drawModeCheckBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.drawModeCheckBox_MouseDown);
            // 
            // colorModecheckBox
            // 
            this.colorModecheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.colorModecheckBox.AutoCheck = false;
            this.colorModecheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.colorModecheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colorModecheckBox.Font = new System.Drawing.Font("Wingdings", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.colorModecheckBox.ImageIndex = 1;
            this.colorModecheckBox.ImageList = this.imageList;
            this.colorModecheckBox.Location = new System.Drawing.Point(517, 29);
            this.colorModecheckBox.Margin = new System.Windows.Forms.Padding(0);
            this.colorModecheckBox.Name = "colorModecheckBox";
            this.colorModecheckBox.Size = new System.Drawing.Size(24, 24);
            this.colorModecheckBox.TabIndex = 92;
            this.toolTip.SetToolTip(this.colorModecheckBox, "Obarvení");
            this.colorModecheckBox.UseCompatibleTextRendering = true;
            this.colorModecheckBox.UseVisualStyleBackColor = true;
            this.colorModecheckBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.colorModecheckBox_MouseDown);
            // 
            // showBlackColorCheckBox
            // 
            this.showBlackColorCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.showBlackColorCheckBox.AutoCheck = false;
            this.showBlackColorCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.showBlackColorCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.showBlackColorCheckBox.Font = new System.Drawing.Font("Wingdings", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.showBlackColorCheckBox.ImageKey = "blackcolortool.png";
            this.showBlackColorCheckBox.ImageList = this.imageList;
            this.showBlackColorCheckBox.Location = new System.Drawing.Point(541, 29);
            this.showBlackColorCheckBox.Margin = new System.Windows.Forms.Padding(0);
            this.showBlackColorCheckBox.Name = "showBlackColorCheckBox";
            this.showBlackColorCheckBox.Size = new System.Drawing.Size(24, 24);
            this.showBlackColorCheckBox.TabIndex = 92;
            this.toolTip.SetToolTip(this.showBlackColorCheckBox, "Zobrazit barvu černého pozadí");
            this.showBlackColorCheckBox.UseCompatibleTextRendering = true;
            this.showBlackColorCheckBox.UseVisualStyleBackColor = true;
            this.showBlackColorCheckBox.CheckedChanged += new System.EventHandler(this.showBlackColorCheckBox_CheckedChanged_1);
            this.showBlackColorCheckBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.showBlackColorCheckBox_MouseDown);
            // 
            // gridCheckBox
            // 
            this.gridCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.gridCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.gridCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gridCheckBox.Font = new System.Drawing.Font("Wingdings", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.gridCheckBox.ImageKey = "grid.png";
            this.gridCheckBox.ImageList = this.imageList;
            this.gridCheckBox.Location = new System.Drawing.Point(637, 29);
            this.gridCheckBox.Margin = new System.Windows.Forms.Padding(0);
            this.gridCheckBox.Name = "gridCheckBox";
            this.gridCheckBox.Size = new System.Drawing.Size(24, 24);
            this.gridCheckBox.TabIndex = 92;
            this.toolTip.SetToolTip(this.gridCheckBox, "Zobrazit mřížku");
            this.gridCheckBox.UseCompatibleTextRendering = true;
            this.gridCheckBox.UseVisualStyleBackColor = true;
            this.gridCheckBox.CheckedChanged += new System.EventHandler(this.gridCheckBox_CheckedChanged);
            this.gridCheckBox.CheckStateChanged += new System.EventHandler(this.gridCheckBox_CheckStateChanged);
            // 
            // importButton
            // 
            this.importButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.importButton.Font = new System.Drawing.Font("Webdings", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.importButton.ImageIndex = 6;
            this.importButton.ImageList = this.imageList;
            this.importButton.Location = new System.Drawing.Point(637, 5);
            this.importButton.Margin = new System.Windows.Forms.Padding(0);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(24, 24);
            this.importButton.TabIndex = 81;
            this.toolTip.SetToolTip(this.importButton, "Prozkoumat binární data");
            this.importButton.UseCompatibleTextRendering = true;
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // spriteControl
            // 
            this.spriteControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.spriteControl.BackColor = System.Drawing.Color.Teal;
            this.spriteControl.Location = new System.Drawing.Point(349, 57);
            this.spriteControl.Name = "spriteControl";
            this.spriteControl.Size = new System.Drawing.Size(450, 613);
            this.spriteControl.TabIndex = 89;
            this.spriteControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.spriteControl_MouseDown);
            this.spriteControl.MouseEnter += new System.EventHandler(this.spriteControl_MouseEnter);
            this.spriteControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.spriteControl_MouseMove);
            this.spriteControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.spriteControl_MouseUp);
            this.spriteControl.Resize += new System.EventHandler(this.spriteControl_Resize);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelWhite);
            this.panel1.Controls.Add(this.panelMagenta);
            this.panel1.Controls.Add(this.panelBlue);
            this.panel1.Controls.Add(this.panelCyan);
            this.panel1.Controls.Add(this.panelYellow);
            this.panel1.Controls.Add(this.panelGreen);
            this.panel1.Controls.Add(this.panelRed);
            this.panel1.Location = new System.Drawing.Point(349, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(181, 25);
            this.panel1.TabIndex = 90;
            // 
            // panelWhite
            // 
            this.panelWhite.BackColor = System.Drawing.Color.White;
            this.panelWhite.Location = new System.Drawing.Point(159, 3);
            this.panelWhite.Name = "panelWhite";
            this.panelWhite.Size = new System.Drawing.Size(20, 20);
            this.panelWhite.TabIndex = 92;
            this.panelWhite.Tag = "3";
            this.panelWhite.MouseDown += new System.Windows.Forms.MouseEventHandler(this.colorSelected);
            // 
            // panelMagenta
            // 
            this.panelMagenta.BackColor = System.Drawing.Color.Magenta;
            this.panelMagenta.Location = new System.Drawing.Point(133, 3);
            this.panelMagenta.Name = "panelMagenta";
            this.panelMagenta.Size = new System.Drawing.Size(20, 20);
            this.panelMagenta.TabIndex = 95;
            this.panelMagenta.Tag = "15";
            this.panelMagenta.MouseDown += new System.Windows.Forms.MouseEventHandler(this.colorSelected);
            // 
            // panelBlue
            // 
            this.panelBlue.BackColor = System.Drawing.Color.Blue;
            this.panelBlue.Location = new System.Drawing.Point(55, 3);
            this.panelBlue.Name = "panelBlue";
            this.panelBlue.Size = new System.Drawing.Size(20, 20);
            this.panelBlue.TabIndex = 91;
            this.panelBlue.Tag = "10";
            this.panelBlue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.colorSelected);
            // 
            // panelCyan
            // 
            this.panelCyan.BackColor = System.Drawing.Color.Cyan;
            this.panelCyan.Location = new System.Drawing.Point(107, 3);
            this.panelCyan.Name = "panelCyan";
            this.panelCyan.Size = new System.Drawing.Size(20, 20);
            this.panelCyan.TabIndex = 94;
            this.panelCyan.Tag = "2";
            this.panelCyan.MouseDown += new System.Windows.Forms.MouseEventHandler(this.colorSelected);
            // 
            // panelYellow
            // 
            this.panelYellow.BackColor = System.Drawing.Color.Yellow;
            this.panelYellow.Location = new System.Drawing.Point(81, 3);
            this.panelYellow.Name = "panelYellow";
            this.panelYellow.Size = new System.Drawing.Size(20, 20);
            this.panelYellow.TabIndex = 93;
            this.panelYellow.Tag = "1";
            this.panelYellow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.colorSelected);
            // 
            // panelGreen
            // 
            this.panelGreen.BackColor = System.Drawing.Color.Green;
            this.panelGreen.Location = new System.Drawing.Point(29, 3);
            this.panelGreen.Name = "panelGreen";
            this.panelGreen.Size = new System.Drawing.Size(20, 20);
            this.panelGreen.TabIndex = 90;
            this.panelGreen.Tag = "0";
            this.panelGreen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.colorSelected);
            // 
            // panelRed
            // 
            this.panelRed.BackColor = System.Drawing.Color.Red;
            this.panelRed.Location = new System.Drawing.Point(3, 3);
            this.panelRed.Name = "panelRed";
            this.panelRed.Size = new System.Drawing.Size(20, 20);
            this.panelRed.TabIndex = 89;
            this.panelRed.Tag = "5";
            this.panelRed.MouseDown += new System.Windows.Forms.MouseEventHandler(this.colorSelected);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.modeCheckBox);
            this.panel2.Controls.Add(this.colorCheckBox);
            this.panel2.Controls.Add(this.heightCheckBox);
            this.panel2.Controls.Add(this.widthCheckBox);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.exportComboBox);
            this.panel2.Controls.Add(this.maskCheckBox);
            this.panel2.Controls.Add(this.tbName);
            this.panel2.Controls.Add(this.hControl);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.wControl);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.Label1);
            this.panel2.Location = new System.Drawing.Point(166, 57);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(177, 613);
            this.panel2.TabIndex = 93;
            // 
            // modeCheckBox
            // 
            this.modeCheckBox.Checked = true;
            this.modeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.modeCheckBox.Location = new System.Drawing.Point(8, 94);
            this.modeCheckBox.Name = "modeCheckBox";
            this.modeCheckBox.Size = new System.Drawing.Size(137, 24);
            this.modeCheckBox.TabIndex = 97;
            this.modeCheckBox.Text = "8 bitů/pixel";
            this.modeCheckBox.UseVisualStyleBackColor = true;
            this.modeCheckBox.CheckedChanged += new System.EventHandler(this.modeCheckBox_CheckedChanged);
            // 
            // colorCheckBox
            // 
            this.colorCheckBox.Checked = true;
            this.colorCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.colorCheckBox.Location = new System.Drawing.Point(9, 124);
            this.colorCheckBox.Name = "colorCheckBox";
            this.colorCheckBox.Size = new System.Drawing.Size(137, 24);
            this.colorCheckBox.TabIndex = 96;
            this.colorCheckBox.Text = "zobrazit barvy";
            this.colorCheckBox.UseVisualStyleBackColor = true;
            this.colorCheckBox.CheckedChanged += new System.EventHandler(this.colorCheckBox_CheckedChanged);
            // 
            // heightCheckBox
            // 
            this.heightCheckBox.Location = new System.Drawing.Point(8, 260);
            this.heightCheckBox.Name = "heightCheckBox";
            this.heightCheckBox.Size = new System.Drawing.Size(137, 24);
            this.heightCheckBox.TabIndex = 95;
            this.heightCheckBox.Text = "exportovat výšku";
            this.heightCheckBox.UseVisualStyleBackColor = true;
            this.heightCheckBox.CheckedChanged += new System.EventHandler(this.heightCheckBox_CheckedChanged);
            // 
            // widthCheckBox
            // 
            this.widthCheckBox.Location = new System.Drawing.Point(8, 230);
            this.widthCheckBox.Name = "widthCheckBox";
            this.widthCheckBox.Size = new System.Drawing.Size(137, 24);
            this.widthCheckBox.TabIndex = 94;
            this.widthCheckBox.Text = "exportovat šířku";
            this.widthCheckBox.UseVisualStyleBackColor = true;
            this.widthCheckBox.CheckedChanged += new System.EventHandler(this.widthCheckBox_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(5, 181);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 19);
            this.label4.TabIndex = 93;
            this.label4.Text = "Způsob exportu";
            // 
            // exportComboBox
            // 
            this.exportComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.exportComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.exportComboBox.FormattingEnabled = true;
            this.exportComboBox.ItemHeight = 16;
            this.exportComboBox.Location = new System.Drawing.Point(8, 203);
            this.exportComboBox.Name = "exportComboBox";
            this.exportComboBox.Size = new System.Drawing.Size(154, 24);
            this.exportComboBox.TabIndex = 92;
            this.exportComboBox.SelectedIndexChanged += new System.EventHandler(this.exportComboBox_SelectedIndexChanged);
            // 
            // maskCheckBox
            // 
            this.maskCheckBox.Location = new System.Drawing.Point(8, 154);
            this.maskCheckBox.Name = "maskCheckBox";
            this.maskCheckBox.Size = new System.Drawing.Size(137, 24);
            this.maskCheckBox.TabIndex = 91;
            this.maskCheckBox.Text = "včetně masky";
            this.maskCheckBox.UseVisualStyleBackColor = true;
            this.maskCheckBox.CheckedChanged += new System.EventHandler(this.maskCheckBox_CheckedChanged);
            // 
            // tbName
            // 
            this.tbName.AcceptsReturn = true;
            this.tbName.BackColor = System.Drawing.Color.DimGray;
            this.tbName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbName.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tbName.Location = new System.Drawing.Point(8, 24);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(137, 23);
            this.tbName.TabIndex = 90;
            this.tbName.TextChanged += new System.EventHandler(this.tbName_TextChanged);
            // 
            // hControl
            // 
            this.hControl.Location = new System.Drawing.Point(80, 68);
            this.hControl.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.hControl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.hControl.Name = "hControl";
            this.hControl.Size = new System.Drawing.Size(65, 20);
            this.hControl.TabIndex = 89;
            this.hControl.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.hControl.ValueChanged += new System.EventHandler(this.hControl_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 13);
            this.label2.TabIndex = 88;
            this.label2.Text = "Identifikátor";
            // 
            // wControl
            // 
            this.wControl.BackColor = System.Drawing.SystemColors.Window;
            this.wControl.Location = new System.Drawing.Point(8, 68);
            this.wControl.Maximum = new decimal(new int[] {
            48,
            0,
            0,
            0});
            this.wControl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.wControl.Name = "wControl";
            this.wControl.Size = new System.Drawing.Size(66, 20);
            this.wControl.TabIndex = 87;
            this.wControl.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.wControl.ValueChanged += new System.EventHandler(this.wControl_ValueChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(77, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 15);
            this.label3.TabIndex = 85;
            this.label3.Text = "Výška";
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(5, 50);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(55, 15);
            this.Label1.TabIndex = 86;
            this.Label1.Text = "Šířka";
            // 
            // GfxEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(1180, 682);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.colorModecheckBox);
            this.Controls.Add(this.showBlackColorCheckBox);
            this.Controls.Add(this.gridCheckBox);
            this.Controls.Add(this.drawModeCheckBox);
            this.Controls.Add(this.showTextData);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.spriteControl);
            this.Controls.Add(this.copyButton);
            this.Controls.Add(this.pasteButton);
            this.Controls.Add(this.blackWhiteButton);
            this.Controls.Add(this.mirrorvButton);
            this.Controls.Add(this.mirrorhButton);
            this.Controls.Add(this.downButton);
            this.Controls.Add(this.upButton);
            this.Controls.Add(this.rightButton);
            this.Controls.Add(this.importButton);
            this.Controls.Add(this.leftButton);
            this.Controls.Add(this.tbText);
            this.Controls.Add(this.cloneButton);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.idOffsetUpDown);
            this.Controls.Add(this.idcheckBox);
            this.Controls.Add(this.tableCheckBox);
            this.Controls.Add(this.coloredScrollBar);
            this.Controls.Add(this.spriteList);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimumSize = new System.Drawing.Size(600, 342);
            this.Name = "GfxEditor";
            this.Text = "GfxEditor";
            this.Load += new System.EventHandler(this.GfxEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.idOffsetUpDown)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
