/*
 * Keeps an external ColoredScrollBar in step with the tree's vertical position, counted in pixels
 * as row index times ItemHeight. A scroll on the bar becomes a row number, and scrollToRow walks
 * the visible nodes to set TopNode. Expand, collapse, resize and wheel events run
 * updateScrollBars, which sizes the bar from the number of expanded nodes and the rows that fit,
 * and places it at TopNode's row.
 */
using System;
using System.Windows.Forms;
using DevX85.ColoredScrollbar;

namespace DevX85.ScrollTreeView
{
    /// <summary>
    /// Strom projektu, který místo vlastních posuvníků používá vnější ColoredScrollBar.
    /// Svislý posuv jde po řádcích přes TopNode.
    /// </summary>
    public class ScrollTreeView : TreeView
    {
        private ColoredScrollBar vScrollBar;
        private ColoredScrollBar hScrollBar;

        public ColoredScrollBar VScrollBar
        {
            get { return vScrollBar; }
            set
            {
                vScrollBar = value;
                // The bar value is in pixels, so integer division gives the row; for example,
                // value 100 with ItemHeight 16 is row 6.
                vScrollBar.Scroll += (s, e) => scrollToRow(e.NewValue / ItemHeight);
                updateScrollBars();
            }
        }

        public ColoredScrollBar HScrollBar
        {
            get { return hScrollBar; }
            set
            {
                hScrollBar = value;
                updateScrollBars();
            }
        }

        // Počet rozbalených (viditelných) uzlů pod daným seznamem.
        private static int countVisible(TreeNodeCollection nodes)
        {
            int n = 0;
            foreach (TreeNode tn in nodes)
                n += 1 + (tn.IsExpanded ? countVisible(tn.Nodes) : 0);
            return n;
        }

        private void scrollToRow(int row)
        {
            // Starts at the first root node and steps row times along NextVisibleNode; a row past
            // the end stops at the last visible node, and an empty tree leaves TopNode unchanged.
            TreeNode tn = Nodes.Count > 0 ? Nodes[0] : null;
            for (int i = 0; i < row && tn != null && tn.NextVisibleNode != null; i++)
                tn = tn.NextVisibleNode;
            if (tn != null) TopNode = tn;
        }

        private void updateScrollBars()
        {
            // Whole rows that fit in the client area; Math.Max avoids division by zero.
            int rows = ClientSize.Height / Math.Max(1, ItemHeight);
            if (vScrollBar != null)
            {
                // The range ends at the pixel offset of the last top row that still fills the
                // view; for example, 40 visible nodes, 10 fitting rows and ItemHeight 16 give (40
                // - 10) * 16 = 480, and a tree that fits gives 0.
                vScrollBar.Maximum = Math.Max(0, countVisible(Nodes) - rows) * ItemHeight;
                int top = 0;
                // Counts the visible nodes above TopNode to find its row index.
                for (TreeNode tn = TopNode; tn != null && tn.PrevVisibleNode != null; tn = tn.PrevVisibleNode) top++;
                vScrollBar.Value = Math.Min(top * ItemHeight, vScrollBar.Maximum);
                vScrollBar.SmallChanges = ItemHeight;
                vScrollBar.PageSize = ClientSize.Height;
            }
            // Vodorovně se strom neposouvá, lišta zůstává skrytá.
            if (hScrollBar != null) hScrollBar.Maximum = 0;
        }

        protected override void OnAfterExpand(TreeViewEventArgs e) { base.OnAfterExpand(e); updateScrollBars(); }
        protected override void OnAfterCollapse(TreeViewEventArgs e) { base.OnAfterCollapse(e); updateScrollBars(); }
        protected override void OnResize(EventArgs e) { base.OnResize(e); updateScrollBars(); }

        /// <summary>
        /// The tree scrolls itself first, and only then is the bar resynced to the new TopNode.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e) { base.OnMouseWheel(e); updateScrollBars(); }
    }
}
