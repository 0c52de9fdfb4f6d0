/*
 * Drives a DataGridView's vertical position from an external ColoredScrollBar and mirrors it back,
 * using RowTemplate.Height pixels per row. Setting VScrollBar turns off the grid's own bars and
 * maps bar scrolls to FirstDisplayedScrollingRowIndex. updateScrollBar recomputes range, value and
 * page whenever rows change, the grid scrolls or it resizes. The wheel moves three rows per event.
 */
using System;
using System.Windows.Forms;
using DevX85.ColoredScrollbar;

namespace DevX85.ScrolledDataGridView
{
    /// <summary>
    /// DataGridView, jehož svislý posuv ukazuje a ovládá vnější ColoredScrollBar.
    /// </summary>
    public class SDataGridView : DataGridView
    {
        private ColoredScrollBar vScrollBar;

        public ColoredScrollBar VScrollBar
        {
            get { return vScrollBar; }
            set
            {
                vScrollBar = value;
                ScrollBars = ScrollBars.None;
                vScrollBar.Scroll += (s, e) =>
                {
                    // The pixel value divided by the row height gives the row, capped at the last
                    // row; with no rows nothing is set.
                    if (RowCount > 0) FirstDisplayedScrollingRowIndex = Math.Min(RowCount - 1, e.NewValue / RowTemplate.Height);
                };
                updateScrollBar();
            }
        }

        private void updateScrollBar()
        {
            if (vScrollBar == null) return;
            int h = RowTemplate.Height;
            // Counts only the rows that fit below the column header, when one is shown.
            int rows = (ClientSize.Height - (ColumnHeadersVisible ? ColumnHeadersHeight : 0)) / h;
            vScrollBar.Maximum = Math.Max(0, RowCount - rows) * h;
            // A negative index is raised to 0, and the pixel value is capped at Maximum.
            vScrollBar.Value = Math.Min(Math.Max(0, FirstDisplayedScrollingRowIndex) * h, vScrollBar.Maximum);
            vScrollBar.SmallChanges = h;
            vScrollBar.PageSize = rows * h;
        }

        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e) { base.OnRowsAdded(e); updateScrollBar(); }
        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e) { base.OnRowsRemoved(e); updateScrollBar(); }
        protected override void OnScroll(ScrollEventArgs e) { base.OnScroll(e); updateScrollBar(); }
        protected override void OnResize(EventArgs e) { base.OnResize(e); updateScrollBar(); }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (RowCount > 0)
                FirstDisplayedScrollingRowIndex = Math.Max(0, Math.Min(RowCount - 1, FirstDisplayedScrollingRowIndex - Math.Sign(e.Delta) * 3));
            updateScrollBar();
        }
    }
}
