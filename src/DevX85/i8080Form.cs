/*
 * Shows a fixed, read-only 16 by 16 grid of 8080 mnemonics, built once in the constructor from
 * Disasm80. Operand bytes are replaced by n or nn, and each cell's tooltip gives the opcode and
 * length. The borderless window shows only its close button and is sized to fit the grid exactly
 * below a 32-pixel title strip. setTheme recolours the form, the button, the cells and the
 * headers; Escape closes the window, and closing only hides it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using dePMD85;

namespace DevX85
{
    /// <summary>
    /// The 8080 instruction table: the 256 opcodes named by Disasm80, rows by the high nibble and
    /// columns by the low nibble. Closing only hides the window, like ASCIIform.
    /// </summary>
    public class i8080Form : BorderLessForm
    {
        private DataGridView grid;

        public i8080Form()
        {
            Text = "8080 instrukční tabulka";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            // A top padding of 32 keeps the docked grid below the title strip and close button.
            Padding = new Padding(1, 32, 1, 1);
            buttonMax.Visible = false;
            buttonMin.Visible = false;

            grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeColumns = false;
            grid.AllowUserToResizeRows = false;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            grid.EnableHeadersVisualStyles = false;
            grid.BorderStyle = BorderStyle.None;
            // All 256 cells fit inside the computed client size, so no scroll bars are needed.
            grid.ScrollBars = ScrollBars.None;
            grid.Font = new Font("Microsoft Sans Serif", 8.25F);
            grid.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grid.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grid.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grid.ColumnHeadersHeight = 24;
            grid.RowHeadersWidth = 44;
            for (int lo = 0; lo < 16; lo++)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.HeaderText = "x" + lo.ToString("X");
                col.Width = 66;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                grid.Columns.Add(col);
            }
            for (int hi = 0; hi < 16; hi++)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(grid);
                row.HeaderCell.Value = hi.ToString("X") + "x";
                row.Height = 24;
                for (int lo = 0; lo < 16; lo++)
                {
                    // The opcode is the high nibble times 16 plus the low nibble; for example, row
                    // 3, column A is 0x3A.
                    int op = hi * 16 + lo, length;
                    // Operand bytes are shown as placeholders: n for 8 bits, nn for 16 bits.
                    string s = Disasm80.getInstructionName(op, 0, 0, out length);
                    // This relies on the operands, disassembled as zero, printing two characters
                    // per byte at the end of the text; for length 3 the last 4 characters are cut
                    // and nn is appended.
                    if (length > 1) s = s.Substring(0, s.Length - 2 * (length - 1)) + (length == 2 ? "n" : "nn");
                    // Undefined opcodes are reduced to the bare marker, dropping anything printed
                    // after it.
                    if (s.StartsWith("???")) s = "???";
                    // Runs of spaces collapse to one so that the columns stay compact.
                    row.Cells[lo].Value = System.Text.RegularExpressions.Regex.Replace(s, " +", " ");
                    // For example, opcode 0x3A with length 3 gives the tooltip 3Ah, 3 bajty.
                    row.Cells[lo].ToolTipText = op.ToString("X2") + "h, " + length + (length == 1 ? " bajt" : " bajty");
                }
                grid.Rows.Add(row);
            }
            Controls.Add(grid);
            // Child index 0 is the top of the z-order; moving the grid there and then the close
            // button leaves the button drawn above the grid.
            Controls.SetChildIndex(grid, 0);
            Controls.SetChildIndex(buttonClose, 0);
            // Width is 44 row-header pixels + 16 × 66 + 2 = 1102, and height is 32 title pixels +
            // 24 header pixels + 16 × 24 + 2 = 442.
            ClientSize = new Size(grid.RowHeadersWidth + 16 * 66 + 2, 32 + grid.ColumnHeadersHeight + 16 * 24 + 2);
            // The close button is pinned 2 pixels from the right edge of the new client width.
            buttonClose.Location = new Point(ClientSize.Width - buttonClose.Width - 2, 1);
            // KeyPreview lets the form see Escape even while the grid has focus.
            KeyPreview = true;
            KeyDown += i8080Form_KeyDown;
        }

        public void setTheme(Theme t)
        {
            BackColor = t.ActiveFormColor;
            ForeColor = t.ControlTextColor;
            buttonClose.BackColor = t.ActiveFormColor;
            buttonClose.ForeColor = t.ControlTextColor;
            grid.BackgroundColor = t.BackColor;
            grid.GridColor = t.ControlColor;
            grid.DefaultCellStyle.BackColor = t.BackColor;
            grid.DefaultCellStyle.ForeColor = t.ControlTextColor;
            grid.DefaultCellStyle.SelectionBackColor = t.SelectedColor;
            grid.DefaultCellStyle.SelectionForeColor = t.ControlTextColor;
            foreach (DataGridViewCellStyle hs in new[] { grid.ColumnHeadersDefaultCellStyle, grid.RowHeadersDefaultCellStyle })
            {
                hs.BackColor = t.ControlColor;
                hs.ForeColor = t.ControlTextColor;
                // Headers use the same colours when selected and unselected, so selecting a cell
                // does not highlight its row or column header.
                hs.SelectionBackColor = t.ControlColor;
                hs.SelectionForeColor = t.ControlTextColor;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Clears the grid's initial current cell, so no cell appears selected when the window
            // opens.
            grid.CurrentCell = null;
        }

        private void i8080Form_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }

        /// <summary>
        /// Closing is cancelled and the window only hidden, so MainForm keeps one instance.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            e.Cancel = true;
            Hide();
            // The base call still raises FormClosing to subscribers, who see Cancel already set to
            // true.
            base.OnFormClosing(e);
        }
    }
}
