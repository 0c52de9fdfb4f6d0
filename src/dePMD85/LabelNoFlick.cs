/*
 * A list box that paints its items itself. The constructor sets a fixed 19 px item height, owner
 * drawing and double buffering. OnPaint fills the clipped background and calls OnDrawItem for each
 * item rectangle that meets the clip. OnDrawItem writes the item's text in ForeColor and outlines
 * the whole control in gray.
 */
using System.Drawing;
using System.Windows.Forms;
using System;


namespace dePMD85
{
    public class LabelNoFlick : ListBox
    {
        public LabelNoFlick()
            : base()
        {
            // UserPaint sends all painting through OnPaint below. OwnerDrawFixed makes every item
            // rectangle the same ItemHeight, which GetItemRectangle then returns.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            DrawMode = DrawMode.OwnerDrawFixed;
            DoubleBuffered = true;
            ItemHeight = 19;
            BorderStyle = BorderStyle.None;
            this.BackColor = Color.FromArgb(30, 30, 30);
            this.ForeColor = Color.FromName("LightSalmon");
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Text is drawn only for a real item index; the border below is drawn in every case.
            if (Items.Count > 0 && e.Index >= 0)
            {
                e.DrawBackground();
                SolidBrush oBrush = new SolidBrush(ForeColor);
                e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, oBrush, new PointF(e.Bounds.X, e.Bounds.Y));
                oBrush.Dispose();
            }
            base.OnDrawItem(e);
            // The border is drawn in control coordinates after each item, so it stays on top of
            // item backgrounds.
            e.Graphics.DrawRectangle(Pens.Gray, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Region area = new Region(e.ClipRectangle);

            SolidBrush backgroundBrush = new SolidBrush(this.BackColor);
            e.Graphics.FillRegion(backgroundBrush, area);
            for (int i = 0; i < Items.Count; i++)
            {
                Rectangle rect = GetItemRectangle(i);
                if (e.ClipRectangle.IntersectsWith(rect))
                {

                    // An item is flagged Selected when it is SelectedIndex in single mode, or in
                    // SelectedIndices in either multi mode, so DrawBackground gives it the
                    // selection colour. In SelectionMode.None no item is drawn as selected.
                    if ((SelectionMode == SelectionMode.One && SelectedIndex == i)
                    || (SelectionMode == SelectionMode.MultiSimple && SelectedIndices.Contains(i))
                    || (SelectionMode == SelectionMode.MultiExtended && SelectedIndices.Contains(i)))
                    {
                        OnDrawItem(new DrawItemEventArgs(e.Graphics, Font, rect, i,
                                    DrawItemState.Selected, ForeColor,
                                    BackColor));
                    }
                    else
                    {
                        OnDrawItem(new DrawItemEventArgs(e.Graphics, Font, rect, i,
                                    DrawItemState.Default, ForeColor, BackColor));
                    }
                    area.Complement(rect);
                }
            }
            backgroundBrush.Dispose();
            area.Dispose();
            base.OnPaint(e);
        }
    }
}
