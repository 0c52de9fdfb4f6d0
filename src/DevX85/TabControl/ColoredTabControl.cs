/*
 * Draws a row of owner-drawn tabs, each with a label, a close glyph and an attached data object,
 * above a coloured strip, with arrow zones at both ends that scroll the row when it is wider than
 * the control. Recalculate rebuilds the tab rectangles on every paint, and the mouse handlers,
 * ShowPage and the arrow zones read those rectangles and lastPage from the last paint. Selection
 * goes through SetSelectedPage, which raises BookmarkActivating; closing goes through RemovePage,
 * which raises BookmarkClosing first and lets a handler cancel.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
namespace DevX85.TabControl
{
    public partial class ColoredTabControl : UserControl
    {
        private class Page
        {
            public string text;
            public Rectangle rect, closeRect;
            public bool hover;
            public object data;


            public Page(string t, object d)
            {
                this.text = t;
                data = d;
                this.rect = new Rectangle();
                this.closeRect = new Rectangle();
                this.hover = false;
            }
        }


        /// <summary>
        /// A handler sets cancel to true to keep the tab; RemovePage passes it in as false.
        /// </summary>
        public delegate void BookmarkClosingHandler(object sender, int index, object data, ref bool cancel);
        /// <summary>
        /// aindex and adata describe the newly active tab, oldindex the previous one, -1 when none
        /// was active.
        /// </summary>
        public delegate void BookmarkActivateHandler(object sender, int aindex, object adata, int oldindex);
        [System.ComponentModel.Category("Action")]
        [System.ComponentModel.Description("Vyvolá se, pokud se vyvolalo zavření záložky.")]
        public event BookmarkClosingHandler BookmarkClosing;
        [System.ComponentModel.Category("Action")]
        [System.ComponentModel.Description("Vyvolá se, pokud se změnila aktivní záložka.")]
        public event BookmarkActivateHandler BookmarkActivating;


        private List<Page> pages = new List<Page>();
        private int selectedPage = -1;
        /// <summary>
        /// Index of the first tab drawn after the left arrow zone; Recalculate and RemovePage pull
        /// it back into 0..Count-1.
        /// </summary>
        private int firstPage = 1;
        /// <summary>
        /// Width of each arrow zone at the left and right ends; tabs are laid out starting after
        /// the left one.
        /// </summary>
        private const int buttonWidth = 20;
        /// <summary>
        /// Index of the last tab that fitted in the last paint; ShowPage and the right arrow zone
        /// use it to tell which tabs are off-screen.
        /// </summary>
        private int lastPage;
        private bool leftButtonHover, rightButtonHover;
        int platformHeight = 3;
        Color? activeColor = Color.FromArgb(176, 203, 241);
        private Color? tabPageColor = Color.FromArgb(141, 163, 193);
        [System.ComponentModel.Description("Výška platformy")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public int PlatformHeight
        {
            set
            {
                if (value < 0)
                    return;
                this.platformHeight = value;
                this.Refresh();
            }
            get
            {
                return this.platformHeight;
            }
        }
        [System.ComponentModel.Description("Barva vybrané stránky")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Editor(typeof(System.Drawing.Design.ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color? ActiveColor
        {
            set
            {
                this.activeColor = value;
                this.Refresh();
            }
            get
            {
                return this.activeColor;
            }
        }
        [System.ComponentModel.Description("Barva nevybrané stránky")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Editor(typeof(System.Drawing.Design.ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color? TabPageColor
        {
            set
            {
                this.tabPageColor = value;
                this.Refresh();
            }
            get
            {
                return this.tabPageColor;
            }
        }


        public ColoredTabControl()
        {
            InitializeComponent();
            this.SetStyle(
              ControlStyles.UserPaint |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }


        public int PageCount { get { return pages.Count; } }
        public object GetData(int index)
        {
            if (index < 0 || index >= pages.Count)
                return null;
            return pages[index].data;
        }


        /// <summary>
        /// -1 before the first tab is added and once the last tab has been removed.
        /// </summary>
        public int ActivePage
        {
            get
            {
                return selectedPage;
            }
        }


        public void SetText(int i, string text)
        {
            if (i < 0 || i >= this.PageCount)
                return;
            this.pages[i].text = text;
            this.Refresh();
        }


        protected virtual void OnBookmarkActivating(int aindex, object adata, int oldindex)
        {
            if (BookmarkActivating != null)
                BookmarkActivating(this, aindex, adata, oldindex);
        }


        protected virtual void OnBookmarkClosing(int index, object data, ref bool cancel)
        {
            if (BookmarkClosing != null)
                BookmarkClosing(this, index, data, ref cancel);
        }


        public void RemovePage(int index)
        {
            if (index < 0 || index >= pages.Count)
                return;
            // The event comes before any change, so a cancelling handler leaves tabs and selection
            // as they were.
            bool cancel = false;
            OnBookmarkClosing(index, pages[index].data, ref cancel);
            if (cancel)
                return;
            this.pages.RemoveAt(index);
            // A selection at or after the removed index moves back by one, keeping the same tab or
            // its left neighbour. Otherwise the same index is selected again with selectedPage
            // first reset to -1, so SetSelectedPage sees a change and raises BookmarkActivating
            // for the tab now there. Removing the only tab leaves selectedPage at -1, since
            // SetSelectedPage rejects the index.
            if (selectedPage >= index && selectedPage > 0)
                SetSelectedPage(selectedPage - 1);
            else
            {
                int p = selectedPage;
                selectedPage = -1;
                SetSelectedPage(p);
            }
            if (firstPage >= pages.Count)
                firstPage = pages.Count - 1;
            if (firstPage < 0) firstPage = 0;
            this.Refresh();
        }


        /// <summary>
        /// Refresh runs before ShowPage because the new tab's width and lastPage come from OnPaint,
        /// and ShowPage needs them to scroll the tab into view.
        /// </summary>
        public void AddPage(string t, object data)
        {
            this.pages.Add(new Page(t, data));
            SetSelectedPage(pages.Count - 1);
            this.Refresh();
            ShowPage(selectedPage);
        }


        public void AddPage(string t)
        {
            AddPage(t, null);
        }


        /// <summary>
        /// Ignores out-of-range indices and the current tab. The field is set before the event, so
        /// a handler reading ActivePage sees the new index.
        /// </summary>
        public void SetSelectedPage(int index)
        {
            if (index < 0 || index >= pages.Count)
                return;
            if (selectedPage != index)
            {
                int o = selectedPage;
                this.selectedPage = index;
                OnBookmarkActivating(index, pages[index].data, o);
                this.Refresh();
            }
        }


        /// <summary>
        /// A tab left of the view becomes the first. A tab past lastPage is placed last, and
        /// earlier tabs are added while their widths plus one-pixel gaps still fit between the
        /// arrow zones.
        /// </summary>
        protected void ShowPage(int index)
        {
            if (index < firstPage)
                firstPage = index;
            if (index > lastPage) // stránka není vidět
            {
                //zobrazíme všechny předcházející které se vejdou
                int width = Width - buttonWidth*2 - pages[index].rect.Width - 1;
                // Width 300, tabs 60 wide, index 5: room starts at 300 - 40 - 60 - 1 = 199 and
                // drops by 61 per earlier tab to 138, 77, 16 and -45, leaving firstPage at 2 with
                // tabs 2 to 5 shown.
                while (index > 0 && width > 0)
                {
                    firstPage = index;
                    width -= pages[--index].rect.Width + 1;
                }
            }
            this.Refresh();
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The left zone scrolls back one tab when tabs are hidden on the left; the right zone
            // brings the next hidden tab in through ShowPage.
            if (e.X < buttonWidth && firstPage > 0)
            {
                firstPage--;
            }
            else if (e.X > this.Width - buttonWidth && lastPage < pages.Count - 1)
            {
                ShowPage(lastPage + 1);
            }
            else
            {
                // Hit-tests from the first drawn tab with rectangles from the last paint.
                // Middle-click closes a tab anywhere on it; left-click closes only on the close
                // glyph and otherwise selects.
                for (int i = firstPage; i < pages.Count; i++)
                    if (pages[i].rect.Contains(e.X, e.Y))
                    {
                        if (e.Button == MouseButtons.Middle)
                            RemovePage(i);
                        else if (e.Button == MouseButtons.Left)
                        {
                            if (pages[i].closeRect.Contains(e.X, e.Y))
                                RemovePage(i);
                            else
                                SetSelectedPage(i);
                        }
                    }
            }
            this.Refresh();
        }


        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            foreach (Page p in pages)
                p.hover = false;
            leftButtonHover = rightButtonHover = false;
            this.Refresh();
        }


        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            bool hover = false;
            leftButtonHover = e.X < buttonWidth;
            rightButtonHover = e.X > this.Width - buttonWidth;
            foreach (Page p in pages)
            {
                bool h = p.rect.Contains(e.X, e.Y);
                if (h != p.hover)
                {
                    hover = true;
                    p.hover = h;
                }
            }
            // Repaints when any tab's hover flipped, and on every move inside an arrow zone.
            if (hover || leftButtonHover || rightButtonHover)
                this.Refresh();
        }


        /// <summary>
        /// Lays out every tab left to right after the left arrow zone with one-pixel gaps: each is
        /// its bold label's width plus 6 pixels plus the close glyph, and as tall as the control
        /// above the platform. The close rectangle is the glyph's width, ending 3 pixels before the
        /// tab's right edge.
        /// </summary>
        protected void Recalculate(Graphics g, Font bold, Font marlett)
        {
            if (pages.Count <= 0)
                return;
            if (firstPage >= pages.Count)
                firstPage = pages.Count - 1;

            // odrostou dle textu
            // žádný se nevleze celý -> roltování
            var m = g.MeasureString("r", marlett);
            // Adding 0.9 before truncating rounds the width up unless its fraction is below 0.1:
            // 11.3 becomes 12.
            int cw = (int)(m.Width + 0.9f);
            int x = buttonWidth;
            int visiblewidth = buttonWidth;
            // nastav delší než se vejde
            for (int i = 0; i < pages.Count; i++)
            {
                SizeF s = g.MeasureString(pages[i].text, bold);
                Rectangle r = new Rectangle(x, 0, (int)(s.Width + 0.9 + 6) + cw, this.Height - platformHeight);
                pages[i].rect = r;
                x += r.Width + 1;
                visiblewidth += r.Width + 1;
                r.X = r.X + r.Width - cw - 3;
                r.Width = cw;
                pages[i].closeRect = r;
            }
            // Shifts every rectangle so firstPage starts at the arrow zone, leaving earlier tabs
            // at negative X.
            int delta = pages[firstPage].rect.X - buttonWidth;
            foreach (Page p in pages)
            {
                p.rect.X -= delta;
                p.closeRect.X -= delta;
            }


            // přečíslování počátku s ohledem na šířku
            if (firstPage > 0 && visiblewidth + buttonWidth * 2 < this.Width)
            {
                // When the whole row fits with room to spare, the view returns to the first tab
                // and the layout is redone; the recursion stops there because firstPage is now 0.
                firstPage = 0;
                Recalculate(g, bold, marlett);
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            // background
            using (Brush backBrush = new SolidBrush(this.BackColor))
                e.Graphics.FillRectangle(
                    backBrush,
                    e.ClipRectangle);

            // A null colour gives a transparent brush, so nothing is painted in it.
            using (Brush activeBrush = new SolidBrush(this.activeColor.GetValueOrDefault()))
            using (Brush normalBrush = new SolidBrush(this.tabPageColor.GetValueOrDefault()))
            using (Brush textBrush = new SolidBrush(this.ForeColor))
            {
                // platform
                if (this.activeColor != null && platformHeight > 0)
                    e.Graphics.FillRectangle(activeBrush,
                        0, this.Height - platformHeight, this.Width, platformHeight);

                // tabs
                if (pages.Count > 0)
                {
                    // The layout is redone on every paint with these fonts, created per paint and
                    // disposed after drawing along with the StringFormat.
                    Font boldFont = new Font(this.Font, FontStyle.Bold);
                    Font marlettFont = new Font("Marlett", this.Font.Size * 1.5f, FontStyle.Bold);
                    Recalculate(e.Graphics, boldFont, marlettFont);
                    StringFormat sf = new StringFormat();
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Near;
                    for (int i = firstPage; i < pages.Count; i++)
                    {
                        Rectangle r = pages[i].rect;
                        Rectangle rc = pages[i].closeRect;


                        // Drawing stops at the first tab that would cross into the right arrow
                        // zone; lastPage records the last one drawn.
                        if (r.X + r.Width > this.Width - buttonWidth)
                            // nevejde se
                            break;


                        lastPage = i;
                        // Selected and hovered tabs share the active colour; only the selected
                        // label is bold, and only these tabs show the close glyph.
                        e.Graphics.FillRectangle(
                            i == selectedPage || pages[i].hover ? activeBrush : normalBrush, r);


                        // With LineAlignment Center, the label is centred on half the tab's
                        // height, 3 pixels in from its left edge.
                        e.Graphics.DrawString(pages[i].text,
                            i == selectedPage ? boldFont : this.Font,
                            textBrush,
                            r.X + 3, r.Height / 2, sf);
                        if (i == selectedPage || pages[i].hover)
                            e.Graphics.DrawString("r", marlettFont,
                                textBrush,
                            rc.X, rc.Height / 2 + 2, sf);
                    }


                    // roltovací šipky
                    if (lastPage < pages.Count - 1)
                        e.Graphics.DrawString("4", marlettFont,
                            rightButtonHover ? activeBrush : normalBrush,
                            this.Width - buttonWidth, this.Height / 2 - platformHeight, sf);
                    // Each arrow is drawn only when tabs are hidden on its side, in the active
                    // colour while the pointer is over its zone.
                    if (firstPage > 0)
                        e.Graphics.DrawString("3", marlettFont,
                            leftButtonHover ? activeBrush : normalBrush,
                            0, this.Height / 2 - platformHeight, sf);
                    sf.Dispose();
                    marlettFont.Dispose();
                    boldFont.Dispose();
                }
            }
        }
    }
}
