/*
 * A Windows Forms control that paints 16 rows of 8 bytes, each row showing its address, the hex
 * bytes and a printable-character column. The user moves a cursor with keys, mouse and wheel, and
 * overwrites bytes by typing. Memory is read and written only through the Debugger. With none set,
 * painting shows a placeholder pattern and typing is ignored. Every cursor move ends in
 * updateAddress, which recomputes cursorAddress and raises AddressChanged; keyboard writes raise
 * MemoryChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
namespace dePMD85
{
    public class HexEditor : UserControl
    {
        public delegate void AddressChangedHandler(object sender, int oldAddress, int newAddress);
        public delegate void MemoryChangedHandler(object sender, int address, byte value);

        [Category("Action")]
        [Description("Vyvolá se, pokud došlo ke změně adresy kurzoru.")]
        public event AddressChangedHandler AddressChanged;

        [Category("Action")]
        [Description("Vyvolá se, pokud došlo k přepisu obsahu paměti.")]
        public event MemoryChangedHandler MemoryChanged;


        protected RAM data;
        protected Debugger d;



        /// <summary>
        /// startline is the first shown row and row is the cursor's absolute row, both counted in
        /// units of 8 bytes. column runs 0..15 (nibbles) in hex mode and 0..7 (bytes) in text mode.
        /// </summary>
        protected int startline;
        protected int column;
        protected int row;
        protected bool textMode;
        protected int cursorAddress;
        /// <summary>
        /// Cursor position in character cells (caretX) and visible-row index (caretY), recomputed
        /// by updateCarets on each paint. moveLeft reads caretY as left by the last paint.
        /// </summary>
        protected int caretX;
        protected int caretY;

        protected Color rowColor = Color.Beige;
        protected Color cursorColor = Color.CadetBlue;
        protected Color romColor = Color.LightGray;

        [Description("Barva zvýrazněného řádku")]
        [Browsable(true)]
        public Color RowColor
        {
            set
            {
                rowColor = value; this.Invalidate();
            }
            get { return rowColor; }
        }
        [Description("Podbarvení místa kurzoru")]
        [Browsable(true)]
        public Color CursorColor
        {
            set { cursorColor = value; this.Invalidate(); }
            get { return cursorColor; }
        }
        [Description("Barva paměťového místa, které je v ROM")]
        [Browsable(true)]
        public Color RomColor
        {
            set { romColor = value; this.Invalidate(); }
            get { return romColor; }
        }

        public RAM Ram
        {
            set { data = value; }
            get { return data; }
        }
        public Debugger debugger
        {
            set
            {
                // Setting a debugger also replaces data with its ram.
                d = value;
                if (d != null)
                {
                    data = d.ram;
                }
            }
            get { return d; }
        }

        public int Address
        {
            get { return cursorAddress; }
        }

        /// <summary>
        /// Scrolls so the cursor row is the eighth visible one where possible. In hex mode the
        /// column is doubled to land on the byte's high nibble. For 0x1234 (4660) this gives row
        /// 582, startline 575 and hex column 8. Near address 0, startline is clamped to 0.
        /// </summary>
        public void setAddress(int address)
        {
            row = address / 8;
            startline = row - 7;
            column = address % 8;
            if (!textMode) column *= 2;
            if (startline < 0) startline = 0;

            updateAddress();

            this.Focus();
            this.Refresh();
        }

        /// <summary>
        /// Each painted line starts with 7 cells ("#XXXX  "), each byte takes 3 cells ("XX "), and
        /// the text column starts at cell 33. So hex column 3, the low nibble of byte 1, maps to
        /// cell 7 + 3 + 1 = 11.
        /// </summary>
        private void updateCarets()
        {
            if (textMode)
                caretX = 33 + column;
            else
                caretX = 7 + column + column / 2;
            caretY = row - startline;
        }

        protected virtual void OnAddressChanged(int oldAddress, int newAddress)
        {
            if (AddressChanged != null)
                AddressChanged(this, oldAddress, newAddress);
        }
        protected virtual void OnMemoryChanged(int address, byte value)
        {
            if (MemoryChanged != null)
                MemoryChanged(this, address, value);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            updateCarets();
            using (Brush sb = new SolidBrush(this.BackColor))
                e.Graphics.FillRectangle(sb, this.ClientRectangle);

            // The row band and cursor cell are drawn only while focused (or in the designer), and
            // only when the cursor row is on screen; wheel scrolling can move it off.
            if (this.Focused || this.DesignMode)
            {
                if (caretY >= 0 && caretY < 16)
                {
                    using (Brush cb = new SolidBrush(rowColor))
                    {
                        Rectangle r = new Rectangle(0, caretY * 18, this.ClientSize.Width, 18);
                        e.Graphics.FillRectangle(cb, r);
                    };
                    using (Brush db = new SolidBrush(cursorColor))
                    {
                        // Converts the character cell to pixels at about 9.09 px per cell plus a 4
                        // px offset. OnMouseDown inverts this mapping, so the two must change
                        // together.
                        Rectangle r = new Rectangle((caretX * 909) / 100 + 4, caretY * 18, 9, 18);
                        e.Graphics.FillRectangle(db, r);
                    };
                };
            };

            e.Graphics.DrawRectangle(this.Focused ? Pens.White : Pens.DarkGray, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);

            using (Brush b = new SolidBrush(this.ForeColor))
            using (Brush rb = new SolidBrush(RomColor))
            {
                for (int i = 0; i < 16; i++)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append('#');
                    sb.Append((((i + startline) * 8) & 65535).ToString("X4"));
                    sb.Append("  ");
                    for (int c = 0; c < 8; c++)
                    {
                        // Without a debugger, each byte shows the placeholder value c + 16·i
                        // instead of memory.
                        byte chr = (debugger == null) ? ((byte)(c + 16 * i)) : (debugger.readMemory((startline + i) * 8 + c));
                        sb.Append(chr.ToString("X2"));
                        sb.Append(" ");
                    };
                    sb.Append("  ");
                    for (int c = 0; c < 8; c++)
                    {
                        byte chr = (debugger == null) ? ((byte)(c + 16 * i)) : (debugger.readMemory((startline + i) * 8 + c));
                        // Only 32..126 print as themselves. 127 and anything outside 32..127 are
                        // shown as a marker glyph.
                        if ((chr >= 32) && (chr < 128))
                        {
                            if (chr == 127) sb.Append('■');
                            else sb.Append((char)chr);
                        }
                        else
                        {
                            sb.Append('▫');
                        }
                    };
                    // A whole row takes the ROM colour when the address of its first byte is ROM.
                    e.Graphics.DrawString(sb.ToString(),
                        this.Font, (debugger != null && debugger.isRom((startline + i) * 8)) ? rb : b, 1, i * 18);
                };
            };
        }

        /// <summary>
        /// Keeps row within 0..8191 and startline within 0..8176 (8192 - 16), then scrolls so row
        /// stays on screen. Only a row above the first one puts the cursor on address 0.
        /// </summary>
        private void updateStartline()
        {
            if (row < 0)
            {
                row = startline = column = 0;
                return;
            };
            if (startline < 0) startline = 0;
            // Paging down past the end, e.g. row 8185 + 16 = 8201, lands on the last row 8191 with
            // startline 8176; the column is kept.
            if ((row > 8191) || (startline > 8176))
            {
                row = 8191;
                startline = 8176;
                return;
            };
            if (row - startline >= 16)
            {
                startline = row - 15;
                return;
            };
            if (row - startline < 0)
            {
                startline = row;
                return;
            };
        }

        private void saveAddress()
        {
            cursorAddress = (((row + startline) * 8 + ((textMode) ? column : column / 2)) & 65535);
        }
        private void updateAddress()
        {
            // Uses the absolute row, so row 5 with hex column 3 gives 5·8 + 3/2 = 41. The event
            // fires only on a change. cursorAddress is stored after the handlers run, so during
            // the event Address still returns the old value.
            int newAddr = (((row) * 8 + ((textMode) ? column : column / 2)) & 65535);
            if (newAddr != cursorAddress)
                OnAddressChanged(cursorAddress, newAddr);
            cursorAddress = newAddr;
        }

        private void moveRight()
        {
            column++;
            // Passing the last column wraps to column 0 of the next row. moveDown already updates
            // the address, so the updateAddress below finds no change and raises nothing more.
            if (column >= ((textMode) ? 8 : 16))
            {
                column = 0;
                moveDown();
            };
            updateAddress();
            this.Refresh();
        }
        private void moveLeft()
        {
            column--;
            if (column < 0)
            {
                // On the first row of memory the cursor stops at column 0 instead of wrapping up.
                if ((caretY == 0) && (startline == 0)) column = 0;
                else
                {
                    column = ((textMode) ? 7 : 15);
                    moveUp();
                };
            };
            updateAddress();
            this.Refresh();

        }
        private void moveDown()
        {
            row++;
            updateStartline();
            updateAddress();
            this.Refresh();
        }
        private void moveUp()
        {
            row--;
            updateStartline();
            updateAddress();
            this.Refresh();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // The wheel scrolls the view only; row and cursorAddress are unchanged.
            if ((e.Delta > 0) && (startline > 0))//move up
                startline--;
            else
                if ((e.Delta < 0) && (startline < 8176))//move down
                startline++;
            this.Refresh();
            base.OnMouseWheel(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Editing happens only with a debugger attached, since every write goes through it.
            if (d != null)//povoleno
            {
                // A printable ASCII key overwrites the byte under the cursor with its code. The
                // write and the event use Address before moveRight advances it.
                if (textMode && (e.KeyChar >= 32) && (e.KeyChar <= 126)) //do ram
                {
                    d.writeToMemory(Address, (byte)e.KeyChar);
                    OnMemoryChanged(Address, (byte)e.KeyChar);
                    moveRight();
                    this.Refresh();
                }
                else
                {
                    char ch = char.ToUpper(e.KeyChar);
                    int v = -1;
                    if (char.IsDigit(ch)) v = ch - '0';
                    if ((ch >= 'A') && (ch <= 'F')) v = ch - 'A' + 10;
                    if (v > -1)
                    {
                        // A hex digit replaces one nibble of the current byte: odd columns hold
                        // the low nibble, even columns the high one. With 0x3C at an even column,
                        // typing A gives (0x3C & 0xF) | (10 << 4) = 0xAC, then the cursor moves to
                        // the low nibble.
                        byte c = debugger.readMemory(Address);

                        if ((column & 1) > 0)
                        {
                            c = (byte)((c & 0xF0) | v);
                        }
                        else
                        {
                            c = (byte)((c & 0xF) | (v << 4));
                        };
                        debugger.writeToMemory(Address, c);
                        OnMemoryChanged(Address, c);
                        moveRight();
                        this.Refresh();
                    };
                };
            };
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Navigation keys are handled here, before normal key processing, and return true so they
        /// are not processed again. Other keys fall through to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Tab)) //tab
            {
                // Tab keeps the same byte while switching column units: hex column 5 becomes text
                // column 2, which converts back to 4, the byte's high nibble.
                textMode = !textMode;
                if (textMode) column /= 2;
                else column *= 2;
                updateAddress();
                this.Refresh();
                return true;
            };
            if (keyData == (Keys.Next)) //PgDown
            {
                // Row and startline shift together so the cursor keeps its screen line.
                // updateStartline clamps at either end, so paging up from row 5 (to −11) puts the
                // cursor on address 0.
                row += 16;
                startline += 16;
                updateStartline();
                updateAddress();
                this.Refresh();
                return true;
            };
            if (keyData == (Keys.Prior)) //PgUp
            {
                row -= 16;
                startline -= 16;
                updateStartline();
                updateAddress();
                this.Refresh();
                return true;
            };
            if (keyData == (Keys.Home)) //Home
            {
                column = 0;
                updateAddress();
                this.Refresh();
                return true;
            };
            if (keyData == (Keys.End)) //End
            {
                column = ((textMode) ? 7 : 15);
                updateAddress();
                this.Refresh();
                return true;
            };
            if (keyData == (Keys.Control | Keys.Home))//ctrl-Home
            {
                row = startline = column = 0;
                updateAddress();
                this.Refresh();
                return true;
            };
            if (keyData == (Keys.Control | Keys.End))//ctrl-End
            {
                // Ctrl-End jumps to address 0xFFFF (row 8191, byte 7) with the last 16 rows shown.
                row = 8191; startline = 8176;
                column = ((textMode) ? 7 : 15);
                updateAddress();
                this.Refresh();
                return true;
            };

            if (keyData == Keys.Left) { moveLeft(); return true; };
            if (keyData == Keys.Right) { moveRight(); return true; };
            if (keyData == Keys.Up) { moveUp(); return true; };
            if (keyData == Keys.Down) { moveDown(); return true; };

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!this.Focused) this.Focus();

            // A click in the hex area inverts the OnPaint cell mapping and converts the cell to a
            // nibble column via × 2 / 3. For example, x = 100 gives 104·100/909 = 11, then 11 − 7
            // = 4, then 4·2/3 = 2.
            if ((e.X > 59) && (e.X < 279))//ram
            {
                this.textMode = false;
                this.row = startline + (e.Y / 18);
                this.column = ((((e.X + 4) * 100) / 909 - 7) * 2) / 3;
            };
            // In the text area, the cell minus 33 is the byte column: x = 320 gives 318·100/909 =
            // 34, so column 1. Clicks outside both areas keep the current mode and row.
            if ((e.X > 299) && (e.X < 379))//ascii
            {
                this.textMode = true;
                this.row = startline + (e.Y / 18);
                this.column = (((e.X - 2) * 100) / 909) - 33;
            };

            if (column < 0) column = 0;
            if (column > ((textMode) ? 7 : 15)) column = ((textMode) ? 7 : 15);

            updateAddress();
            this.Refresh();
            base.OnMouseDown(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            this.Refresh();
            base.OnLostFocus(e);
        }
        public HexEditor()
        {
            InitializeComponent();
            // Selectable lets the control take focus, which OnPaint needs before it shows the
            // cursor.
            this.SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer, true);
        }

        private void HexEditor_Load(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // HexEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Consolas", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "HexEditor";
            this.Size = new System.Drawing.Size(350, 290);
            this.Load += new System.EventHandler(this.HexEditor_Load);
            this.ResumeLayout(false);

        }
    }
}
