using System.Drawing;
using System.Windows.Forms;

namespace DevX85
{
    /// <summary>
    /// Okno bez systémového rámu s vlastním titulkem (ikona, text, tlačítka) v horních 32 bodech.
    /// </summary>
    public class BorderLessForm : Form
    {
        protected Button buttonClose;
        protected Button buttonMax;
        protected Button buttonMin;
        private Image icoImage;
        private Point dragStart;

        public Image IcoImage
        {
            get { return icoImage; }
            set { icoImage = value; Invalidate(); }
        }

        public BorderLessForm()
        {
            // With no system frame, the form itself draws the caption and handles moving,
            // maximizing and closing.
            FormBorderStyle = FormBorderStyle.None;
            DoubleBuffered = true;
            // Only size, style and anchor are set here; the buttons' position is not.
            buttonMin = captionButton("_", (s, e) => WindowState = FormWindowState.Minimized);
            buttonMax = captionButton("□", (s, e) => toggleMaximized());
            buttonClose = captionButton("X", (s, e) => Close());
        }

        private Button captionButton(string text, System.EventHandler click)
        {
            Button b = new Button();
            b.Text = text;
            b.Size = new Size(28, 24);
            b.FlatStyle = FlatStyle.Flat;
            b.FlatAppearance.BorderSize = 0;
            b.TabStop = false;
            b.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            b.Click += click;
            Controls.Add(b);
            return b;
        }

        private void toggleMaximized()
        {
            WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            // The caption text is drawn in OnPaint, so a new title needs a repaint.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = 8;
            if (icoImage != null)
            {
                e.Graphics.DrawImage(icoImage, 6, 4, 24, 24);
                x = 36;
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, new Point(x, 9), ForeColor);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The caption strip is the band above Padding.Top; clicks lower down belong to the
            // content.
            if (e.Button == MouseButtons.Left && e.Y < Padding.Top)
            {
                // Double-click maximizes only while the maximize button is visible, so hiding that
                // button also blocks this shortcut.
                if (e.Clicks == 2 && buttonMax.Visible) toggleMaximized();
                else dragStart = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Point.Empty marks "no drag", so a press exactly at (0,0) never starts one. A
            // maximized window is never moved. The form follows the cursor, keeping the press
            // point under it.
            if (e.Button == MouseButtons.Left && dragStart.Y < Padding.Top && dragStart != Point.Empty && WindowState == FormWindowState.Normal)
                Location = new Point(Location.X + e.X - dragStart.X, Location.Y + e.Y - dragStart.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragStart = Point.Empty;
        }
    }
}
