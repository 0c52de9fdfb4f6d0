/*
 * Shows and edits the state of the CPU held by a Debugger: registers A, BC, DE, HL, SP and PC, the
 * flag bits, the interrupt flag, a disassembly around the program counter, the stack around SP and
 * a hex view of memory. update() is the central refresh: it reads the values from the debugger and
 * rebuilds the lists, and most edit handlers write into d.cpu or a breakpoint table and then call
 * it again. The debugger property must be set before update or the click and paint handlers run,
 * since they read d.cpu and memory through it. The 13-entry address array links the disassembly
 * rows to memory: updateAsm fills it, and the wheel, drawing and double-click handlers read it.
 * The register and address boxes share one key filter that types in overwrite mode, and they
 * commit their value when focus leaves them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevX85;

using dePMD85.Properties;
using DevX85.ColoredScrollbar;

namespace dePMD85 {
    public partial class CPUpanel : UserControl {
        /// <summary>
        /// The same HexEditor as the designer's hexEditor field, looked up by name in the
        /// constructor; he and hexEditor refer to one control.
        /// </summary>
        HexEditor he;
        Debugger d;
        /// <summary>
        /// Stack row last seen under the mouse, so MouseMove repaints only when the pointer crosses
        /// into another row.
        /// </summary>
        private int lbStackRow = 0;
        /// <summary>
        /// Address the disassembly is centred on; update resets it to PC and the mouse wheel moves
        /// it one instruction at a time.
        /// </summary>
        int asmOrigin = 0;
        /// <summary>
        /// Breakpoints toggled by double-clicking the disassembly, indexed by 16-bit address; they
        /// are drawn as red dots, unlike the debugger's own breakpoints, which are drawn gray.
        /// </summary>
        public readonly bool[] breakPoints = new bool[0x10000];
        /// <summary>
        /// Start address of each of the 13 rows now in lbAsm; values are not wrapped, so near
        /// address 0 they can be negative, and breakpoint lookups mask them with 0xFFFF.
        /// </summary>
        private int[] address = new int[13];
        /// <summary>
        /// Value of debugger.options.cycles when the total counter was last reset by clicking
        /// labelElapsed; the shown total is the unsigned difference from it.
        /// </summary>
        private uint offsetT;

        public HexEditor hexEdit { get { return he; } }
        public Debugger debugger {
            get { return d; }
            // Also hands the debugger to the hex editor, which the designer setup leaves with a
            // null debugger.
            set {
                d = value;
                if (he != null) he.debugger = value;
            }
        }

        public CPUpanel() {
            InitializeComponent();
            he = this.Controls["hexEditor"] as HexEditor;

            lbAsm.MouseWheel += asm_MouseWheel;
        }
        /// <summary>
        /// Labels take the plain control colours and other children the debugger colours; labelIF
        /// then gets the debugger background back, and updateIF sets its text colour from the
        /// interrupt flag.
        /// </summary>
        public void setTheme(Theme t) {
            this.BackColor = t.ControlColor;

            foreach (Control c in this.Controls) {
                if (c is Label) {
                    c.ForeColor = t.ControlTextColor;
                    c.BackColor = t.ControlColor;
                 } else {
                    c.BackColor = t.DbgBackColor;
                    c.ForeColor = t.DbgActiveText;
                }
            }

            he.RomColor = t.DbgRomDataColor;
            he.RowColor = t.DbgSelectRowColor;
            he.CursorColor = t.DbgCursorColor;

            labelIF.BackColor = t.DbgBackColor;
            updateIF();
        }

        /// <summary>
        /// address[5] and address[7] are the rows just above and below the row holding the origin at
        /// row 6, so each wheel notch scrolls by one instruction, whatever its length.
        /// </summary>
        private void asm_MouseWheel(object sender, MouseEventArgs e) {
            if (e.Delta > 0) asmOrigin = address[5];
            else if (e.Delta < 0) asmOrigin = address[7];

            updateAsm();
        }

        /// <summary>
        /// Bytes 32..126 map to themselves, 127 to '■', and anything below 32 or from 128 up to
        /// '▫'; for example 0x41 gives 'A' and 0x0D gives '▫'.
        /// </summary>
        char getChar(byte b) {
            return b >= 32 && b < 128 ? b != 127 ? (char)b : '■' : '▫';
        }

        /// <summary>
        /// Writes a 16-bit value as #XXXX and, if a label is given, shows the value's two bytes as
        /// characters, high byte first, followed by memory at that address: 24 characters when the
        /// label's Tag is set, nine hex bytes otherwise.
        /// </summary>
        void regPair(TextBox tx, Label lb, int value) {
            tx.Text = "#" + value.ToString("X4");

            if (lb != null) {
                var sb = new StringBuilder();

                sb.Append('\'');
                byte first = (byte)(value >> 8);
                // A label shows '&' only when doubled, since a single one is taken as a mnemonic
                // prefix.
                if (first == '&') sb.Append("&&"); else sb.Append(getChar(first));
                byte second = (byte)(value & 0xff);
                if (second == '&') sb.Append("&&"); else sb.Append(getChar(second));

                sb.Append("' → ");

                if (lb.Tag != null) {
                    sb.Append('"');
                    for (int i = 0; i < 24; i++) sb.Append(getChar(d.ram[value + i]));
                    sb.Append('"');
                } else {
                    for (int i = 0; i < 9; i++) {
                        sb.Append(d.ram[value + i].ToString("X2"));
                        if (i != 8) sb.Append(' ');
                    }
                }
                lb.Text = sb.ToString();
            }
        }

        /// <summary>
        /// Disassembles the bytes from asmOrigin - 32 to asmOrigin + 30, then keeps 13 rows around
        /// the origin in lbAsm and their start addresses in the address field.
        /// </summary>
        public void updateAsm() {
            var strList = new List<string>();
            var middle = 0;
            var opbyte = new int[64];
            var instAddress = new List<int>();
            // Only 63 bytes are read; decoding stops before index 61 so the three bytes passed for
            // each instruction stay inside them.
            for (int j = 0; j < 63; j++) opbyte[j] = d.readMemory(j + asmOrigin - 32);
            for (int i = 0; i < 61;) {
                int len;
                string mnemonic = Disasm80.getInstructionName(opbyte[i], opbyte[i + 1], opbyte[i + 2], out len);
                string opcode = opbyte[i].ToString("X2");
                var address = (asmOrigin - 32) + i;
                // An instruction that starts before PC but runs over it is shown as DB bytes, with
                // len set to the distance to PC, so the next row starts exactly at PC; a 3-byte
                // instruction at PC - 2 becomes DB with two bytes.
                if (address < d.cpu.PC && (address + len) > d.cpu.PC) {
                    var db = d.cpu.PC - address;
                    mnemonic = "  DB   " + opbyte[i].ToString("X2");
                    if (db > 1) {
                        opcode += opbyte[i + 1].ToString("X2");
                        mnemonic += ", " + opbyte[i + 1].ToString("X2");
                    } else {
                        opcode += "  ";
                    }
                    len = db;
                } else {
                    if (len > 1) opcode += opbyte[i + 1].ToString("X2"); else opcode += "  ";
                    if (len > 2) opcode += opbyte[i + 2].ToString("X2"); else opcode += "  ";
                }
                // asmOrigin - 32 can fall below 0 or past 0xFFFF, so only the printed address is
                // wrapped to 16 bits.
                strList.Add(string.Format(" #{0:X4}: {1} {2}", address & 0xffff, opcode, mnemonic));
                instAddress.Add(address);
                // middle is the list count just after the last row starting at or before the origin
                // was added, so the row holding the origin sits at index middle - 1, also when
                // decoding steps over the origin inside an instruction.
                if (address <= asmOrigin) middle = strList.Count;
                i += len;
            }
            lbAsm.BeginUpdate();
            lbAsm.Items.Clear();
            // Shows 13 rows with the origin row at index 6, giving six instructions above and six
            // below. Rows start 32 bytes before the origin and advance at most 3 bytes each, so at
            // least 11 start at or before the origin and 9 after it, more than the 7 and 6 needed.
            for (int i = 0; i < 13; i++) {
                lbAsm.Items.Add(strList[i + middle - 7]);
                // Here address is the field again; the local of the same name ended with the
                // decoding loop.
                address[i] = instAddress[i + middle - 7];
            }
            lbAsm.EndUpdate();
        }

        /// <summary>
        /// Converts cycles to time at 2,048,000 cycles per second, choosing the unit by size: 2048
        /// cycles give exactly 1000 μs, which fails the &lt; 1000 test and prints as 1.00 ms.
        /// </summary>
        string cyclesToTime(uint cycles) {
            float fres = (float)cycles * 1000000 / 2048000f;
            if (fres < 1000) return string.Format("{0:0.00} μs", fres);
            if (fres < 1000000) return string.Format("{0:0.00} ms", fres / 1000);
            return string.Format("{0:0.00} s", fres / 1000000);
        }

        void updateTick() {
            // Unsigned subtraction, counting from the last reset by labelTotalT_Click; ΔT beside
            // it is the debugger's own elapsed count.
            uint total = debugger.options.cycles - offsetT;
            labelElapsed.Text = string.Format("ΔT: {0} ({1}) | T: {2} ({3})", d.elapsedCycles, cyclesToTime(d.elapsedCycles), total, cyclesToTime(total));
        }

        private void updateIF() {
            if (d != null) {
                labelIF.Text = d.cpu.EI ? "EI" : "DI";
                labelIF.ForeColor = d.cpu.EI ? Globals.currentTheme.DbgActiveText : Globals.currentTheme.DbgInActiveText;
            }
        }

        public void update() {
            // The caption is the little-endian word at the hex editor's address, the same target
            // buttonJump_Click jumps to.
            buttonJump.Text = "#" + ((d.readMemory(hexEditor.Address) + (d.readMemory(hexEditor.Address + 1) << 8)).ToString("X4"));
            // Recentring on PC on every refresh undoes any wheel scrolling.
            asmOrigin = d.cpu.PC;
            regPair(hexBoxPC, null, d.cpu.PC);
            regPair(hexBoxBC, labelBC, d.cpu.BC);
            regPair(hexBoxDE, labelDE, d.cpu.DE);
            regPair(hexBoxHL, labelHL, d.cpu.HL);
            regPair(hexBoxSP, null, d.cpu.SP);
            hexBoxA.Text = "#" + d.cpu.A.ToString("X2");
            labelA.Text = "'" + getChar((byte)d.cpu.A) + "'";
            // Refresh makes labelPSW_Paint redraw the flag letters from the current PSW.
            labelPSW.Refresh();
            lbStack.BeginUpdate();
            lbStack.Items.Clear();
            // Thirteen rows from SP - 12 to SP + 12, each a little-endian word; SP sits at index
            // 6, which lbStack_DrawItem uses to dim the rows below it.
            for (int i = -6; i < 7; i++) lbStack.Items.Add("#" + string.Format("{0:X4}: {1:X4}", (d.cpu.SP + i * 2) & 0xffff, d.readMemory(d.cpu.SP + i * 2 + 1) * 256 + d.readMemory(d.cpu.SP + i * 2)));
            lbStack.EndUpdate();
            updateIF();
            updateAsm();
            updateTick();
            hexEditor.Refresh();
        }

        /// <summary>
        /// Accepts upper-case hex digits, 'X', which the caller turns into the '#' prefix, and
        /// backspace (8); the caller upper-cases the key first.
        /// </summary>
        bool validHexChar(char c) {
            if (c >= '0' && c <= '9') return true;
            if (c >= 'A' && c <= 'F') return true;
            if (c == 'X') return true;
            if (c == 8) return true;
            return false;
        }

        /// <summary>
        /// Typing overwrites the character at the caret: with '#1234' and the caret at 1, typing
        /// 'a' gives '#A234' with the caret at 2. At the end of the text keys are inserted
        /// normally, up to MaxLength.
        /// </summary>
        private void hexBox_KeyPress(object sender, KeyPressEventArgs e) {
            TextBox txt = sender as TextBox;
            e.KeyChar = char.ToUpper(e.KeyChar);
            if (validHexChar(e.KeyChar)) {
                if (e.KeyChar == 'X') {
                    // 'X' becomes the '#' prefix only at the first position; anywhere else it is
                    // dropped.
                    if (txt.SelectionStart == 0) e.KeyChar = '#'; else { e.Handled = true; e.KeyChar = '\0'; }
                }
                // Control keys such as backspace are left to the TextBox's default handling.
                if (txt.SelectionStart < txt.TextLength && !char.IsControl(e.KeyChar)) {
                    int sel = txt.SelectionStart;
                    var sb = new StringBuilder(txt.Text);
                    sb[txt.SelectionStart] = e.KeyChar;
                    txt.Text = sb.ToString();
                    txt.SelectionStart = sel + 1;
                    e.Handled = true;
                }
            } else {
                // Enter commits the value; any other key outside the accepted set is swallowed by
                // replacing it with '\0'.
                if (e.KeyChar == '\r') {
                    e.KeyChar = '\0';
                    // Moving focus away raises Leave, which commits the value; ActiveControl is set
                    // first, as in jumpTo, since Focus alone raises no Leave under Mono.
                    ActiveControl = hexEdit;
                    hexEdit.Focus();
                    e.Handled = true;
                } else e.KeyChar = '\0';
            }
        }

        private void lbStack_DrawItem(object sender, DrawItemEventArgs e) {
            e.DrawBackground();
            var text = lbStack.Items[e.Index].ToString();
            if (text != null) {
                SolidBrush redBrush = new SolidBrush(Globals.currentTheme.DbgSelectRowColor);
                SolidBrush bgBrush = new SolidBrush(Globals.currentTheme.DbgBackColor);
                SolidBrush lightBrush = new SolidBrush(Globals.currentTheme.DbgActiveText);
                SolidBrush darkBrush = new SolidBrush(Globals.currentTheme.DbgInActiveText);

                // The highlighted row is the one under the pointer, not the list selection;
                // MouseMove and MouseLeave repaint so the highlight follows the pointer.
                Point curPos = lbStack.PointToClient(Control.MousePosition);
                if (lbStack.ClientRectangle.Contains(curPos) && curPos.Y / lbStack.ItemHeight == e.Index) {
                    e.Graphics.FillRectangle(redBrush, e.Bounds);
                } else {
                    e.Graphics.FillRectangle(bgBrush, e.Bounds);
                }
                // Rows from index 6, the SP row, downward in the list are bright; the rows above
                // it, below SP in memory, are dimmed.
                e.Graphics.DrawString(text, lbStack.Font, e.Index >= 6 ? lightBrush : darkBrush, 0, e.Index * lbStack.ItemHeight);
                redBrush.Dispose();
                bgBrush.Dispose();
                lightBrush.Dispose();
                darkBrush.Dispose();
            }
        }

        private void label_MouseDown(object sender, MouseEventArgs e) {
            var l = (Label)sender;
            // Tag flips between null and this panel, switching regPair between hex bytes and text
            // for this register's label; update redraws it.
            l.Tag = l.Tag == null ? this : null;
            update();
        }

        private void lbStack_MouseLeave(object sender, EventArgs e) {
            // Repainting clears the highlight left from when the pointer was over the list.
            lbStack.Refresh();
        }

        private void lbStack_MouseMove(object sender, MouseEventArgs e) {
            int row = e.Y / lbStack.ItemHeight;
            if (lbStackRow != row) lbStack.Refresh();
            lbStackRow = row;
        }

        private void lbAsm_DrawItem(object sender, DrawItemEventArgs e) {
            string text = lbAsm.Items[e.Index].ToString();
            var address = this.address[e.Index];
            if (text != null && d != null) {
                SolidBrush redBrush = new SolidBrush(Globals.currentTheme.DbgSelectRowColor);
                SolidBrush bgBrush = new SolidBrush(Globals.currentTheme.DbgBackColor);
                SolidBrush romBrush = new SolidBrush(Globals.currentTheme.DbgRomDataColor);
                SolidBrush lightBrush = new SolidBrush(Globals.currentTheme.DbgActiveText);
                SolidBrush darkBrush = new SolidBrush(Globals.currentTheme.DbgInActiveText);

                // The row at PC gets the selected-row background.
                e.Graphics.FillRectangle(address == d.cpu.PC ? redBrush : bgBrush, e.Bounds);
                // Rows before PC are dimmed, rows at or after PC that lie in ROM use the ROM
                // colour, and the rest are bright; these tests use the unwrapped address.
                e.Graphics.DrawString(text, lbAsm.Font, address < d.cpu.PC || address >= d.cpu.PC && d.isRom(address) ? address < d.cpu.PC ? darkBrush : romBrush : lightBrush, 16, e.Index * lbAsm.ItemHeight);
                // The panel's own breakpoint shows red and wins over a debugger breakpoint at the
                // same address, which shows gray, in the 16-pixel margin left of the text.
                if (breakPoints[address & 0xffff]) {
                    e.Graphics.DrawString("●", lbAsm.Font, Brushes.Red, 0, e.Index * lbAsm.ItemHeight);
                } else if (d.breakPoints[address & 0xffff]) {
                    e.Graphics.DrawString("●", lbAsm.Font, Brushes.Gray, 0, e.Index * lbAsm.ItemHeight);
                }
                redBrush.Dispose();
                bgBrush.Dispose();
                lightBrush.Dispose();
                romBrush.Dispose();
                darkBrush.Dispose();

            }
        }

        /// <summary>
        /// Each of the 22 characters is drawn 8 pixels apart, and character i uses the mask 0x80
        /// &gt;&gt; (i / 3), so a flag letter and the spaces after it share one bit; for 'Z' at i =
        /// 3 the mask is 0x40. A set bit draws bright, a clear one dim.
        /// </summary>
        private void labelPSW_Paint(object sender, PaintEventArgs e) {
            string text = "S  Z  0  A  0  P  1  C";

            // Checked before d is read, since the designer has no debugger.
            if (DesignMode) return;

            Brush bgBrush = new SolidBrush(Globals.currentTheme.DbgBackColor);
            e.Graphics.FillRectangle(bgBrush, e.ClipRectangle);
            bgBrush.Dispose();

            SolidBrush lightBrush = new SolidBrush(Globals.currentTheme.DbgActiveText);
            SolidBrush darkBrush = new SolidBrush(Globals.currentTheme.DbgInActiveText);
            for (int i = 0; i < text.Length; i++)
                e.Graphics.DrawString(text[i].ToString(), labelPSW.Font, (d.cpu.PSW & 0x80 >> (i / 3)) > 0 ? lightBrush : darkBrush, i * 8, 0);

            lightBrush.Dispose();
            darkBrush.Dispose();
        }

        /// <summary>
        /// Moving focus to the hex editor also raises Leave on a box being edited, which commits
        /// its value.
        /// </summary>
        private void jumpTo(int address) {
            hexEditor.setAddress(address);
            ActiveControl = hexEditor;
            hexEditor.Focus();
        }

        private void buttonBC_Click(object sender, EventArgs e) {
            jumpTo(d.cpu.BC);
        }

        private void buttonDE_Click(object sender, EventArgs e) {
            jumpTo(d.cpu.DE);
        }

        private void buttonHL_Click(object sender, EventArgs e) {
            jumpTo(d.cpu.HL);
        }

        private void buttonSP_Click(object sender, EventArgs e) {
            jumpTo(d.cpu.SP);
        }

        private void labelTotalT_Click(object sender, EventArgs e) {
            offsetT = debugger.options.cycles;
            updateTick();
        }

        /// <summary>
        /// Text starting with '#' is parsed as hex and anything else as decimal, so '#1F' and '31'
        /// both give 31; bad or empty digits make Int32.Parse throw, which hexBox_Leave catches.
        /// </summary>
        public int intFromHex(string t) {
            int v = 0;
            if (t.StartsWith("#")) {
                v = Int32.Parse(t.Substring(1), System.Globalization.NumberStyles.HexNumber);
            } else {
                v = Int32.Parse(t);
            }
            return v;
        }

        private void hexBox_Leave(object sender, EventArgs e) {
            TextBox txt = (TextBox)sender;
            var res = 0;
            try {
                res = intFromHex(txt.Text);
            } catch (Exception) {
                // Text that does not parse writes nothing: the box gets back the value it edits,
                // whatever the undo restored.
                txt.Undo();
                if (txt == heAddressBox) txt.Text = "#" + hexEditor.Address.ToString("X4");
                if (txt == heWriteBP) txt.Text = "#" + debugger.writeBreakPoint.ToString("X4");
                update();
                return;
            }

            // The value is clamped rather than masked, so decimal 99999 becomes #FFFF; the A
            // register then keeps only the low byte.
            if (res > 0xffff) res = 0xffff;
            txt.Text = "#" + res.ToString("X4");
            // Each box writes only its own target; heAddressBox moves the hex editor instead of a
            // register.
            if (txt == heAddressBox) jumpTo(res);
            if(txt == hexBoxBC) debugger.cpu.BC = res;
            if(txt == hexBoxDE) debugger.cpu.DE = res;
            if(txt == hexBoxHL) debugger.cpu.HL = res;
            if(txt == hexBoxSP) debugger.cpu.SP = res;
            if(txt == hexBoxPC) debugger.cpu.PC = res;
            if(txt == hexBoxA) debugger.cpu.A = res & 0xff;
            if(txt == heWriteBP) debugger.writeBreakPoint = res;
            update();
        }

        private void labelPSW_MouseDown(object sender, MouseEventArgs e) {
            // Each flag cell is 24 pixels wide (three 8-pixel characters), and only clicks in its
            // first 10 pixels, over the letter, toggle it. With X = 50, 50 % 24 = 2 and 50 / 8 / 3
            // = 2, so bit 5 flips; X = 192 gives bit -1, which the range check ignores.
            if(e.X % 24 <= 10) {
                int flagbit = 7 - e.X / 8 / 3;
                if(flagbit >= 0 && flagbit <= 7) {
                    debugger.cpu.PSW = debugger.cpu.PSW ^ (1 << flagbit);
                    labelPSW.Refresh();
                }
            }
        }

        private void hexEditor_AddressChanged(object sender, int oldAddress, int newAddress) {
            heAddressBox.Text = "#" + newAddress.ToString("X4");
            buttonJump.Text = "#" +  ((d.readMemory(newAddress) + (d.readMemory(newAddress + 1) << 8)).ToString("X4"));
            // Each scroll-bar step covers 128 bytes, so the designer maximum of 512 spans the 64
            // KiB space.
            coloredScrollBar.Value = newAddress / 128;
        }

        private void hexEditor_MemoryChanged(object sender, int address, byte value) {
            // The disassembly, the stack and the register labels show memory, so they are redrawn
            // with the edited byte, which the debugger has already sent to the emulator.
            update();
        }

        private void buttonJump_Click(object sender, EventArgs e) {
            // Follows the little-endian word at the hex editor's address, as the button shows.
            jumpTo(d.readMemory(hexEditor.Address) + (d.readMemory(hexEditor.Address + 1) << 8));
        }

        private void lbAsm_MouseDown(object sender, MouseEventArgs e) {
        }

        private void lbAsm_KeyPress(object sender, KeyPressEventArgs e) {
        }

        private void lbAsm_KeyDown(object sender, KeyEventArgs e) {
        }

        private void labelIF_Click(object sender, EventArgs e) {
            // Toggles the CPU interrupt-enable flag directly.
            d.cpu.EI = !d.cpu.EI;
            updateIF();
        }

        private void lbAsm_MouseDoubleClick(object sender, MouseEventArgs e) {
            // The row index comes from the pointer's Y and is mapped to an instruction start
            // through the address field that updateAsm fills.
            var index = e.Y / lbAsm.ItemHeight;
            var address = this.address[index];
            breakPoints[address & 0xffff] = !breakPoints[address & 0xffff];
            // The changed table is passed on through the main form before the list is repainted
            // with the new dot.
            Globals.mainform.ResendBreakPoints();
            lbAsm.Refresh();
        }

        private void label7_MouseDown(object sender, MouseEventArgs e) {
            // Enabling the box arms the write breakpoint at the address it holds; disabling it
            // sets the breakpoint to -1.
            heWriteBP.Enabled = !heWriteBP.Enabled;
            if (heWriteBP.Enabled) {
                debugger.writeBreakPoint = intFromHex(heWriteBP.Text);
            } else {
                debugger.writeBreakPoint = -1;
            }
        }

        private void CPUpanel_Load(object sender, EventArgs e) {

        }

        private void coloredScrollBar_Scroll(object sender, ScrollEventArgs e) {
            // The top value 0x200 would map to 0x10000, past the 16-bit space, so it goes to the
            // fixed address 0xFFC8 instead.
            if (e.NewValue == 0x200) {
                jumpTo(0xffc8);
            } else {
                jumpTo(e.NewValue * 128);
            }
        }
    }
}
