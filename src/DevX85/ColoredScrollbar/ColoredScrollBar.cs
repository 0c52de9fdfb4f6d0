/*
 * Draws a flat scroll bar, a thumb on a track, and maps a value in 0..Maximum to the thumb's pixel
 * offset and back. update copies a scrollable control's state in, setting Maximum before Value so
 * the value is clamped to the new range. Each paint recalculates the thumb's length and rectangle
 * from Maximum, PageSize and the control size, and the mouse handlers hit-test that rectangle. A
 * drag moves a separate offset, converts it to a value snapped to SmallChanges and raises Scroll
 * on each move; releasing the button commits the offset.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace DevX85.ColoredScrollbar
{
    public partial class ColoredScrollBar : UserControl
    {
        /// <summary>
        /// Recomputed by recalc on each paint, so TrackSize and the value mapping use the length
        /// from the last paint.
        /// </summary>
        int thumbSize = 50;
        int maximum = 2000; // nastavuje užvatel
        int smallChanges = 10; // velikost rolovacího kroku (pro šipku v OS)
        int pageSize = 100; // stránkovací krok
        /// <summary>
        /// Thumb offset in pixels from the padded start, 0..TrackSize; it stays fixed during a
        /// drag, which moves dragThumbPosition instead.
        /// </summary>
        int thumbPosition = 0;
        bool vertical = true; // orientace drag
        int dragThumbPosition = 0;
        Point dragMousePoint = new Point();
        bool thumbDrag = false;
        private Color activeColor = Color.FromArgb(176, 203, 241);
        private Rectangle thumbRect = new Rectangle();
        bool mouseHover = false;
        int value = 0;

        [Category("Appearance"), Description("Barva zvýraznění thumbu")]
        [Editor(typeof(System.Drawing.Design.ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color ActiveColor
        {
            get { return activeColor; }
            set
            {
                activeColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Pixels the thumb can travel: a height of 239 with no padding and a 50-pixel thumb gives
        /// 189.
        /// </summary>
        int TrackSize { get { return MaxThumbSize - thumbSize; } }
        int MaxThumbSize
        {
            get
            {
                return vertical ? this.Height - this.Padding.Top - this.Padding.Bottom :
                    this.Width - this.Padding.Left - this.Padding.Right;
            }
        }

        int MinThumbSize { get { return 20; } }


        [Browsable(true)]
        public bool Vertical
        {
            get { return vertical; }
            set
            {
                vertical = value;
                if (vertical)
                    this.Width = 17;
                else
                    this.Height = 17;
                this.Invalidate();
            }
        }


        [Browsable(true)]
        public int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                this.Visible = maximum > 0 ;
                this.Invalidate();
            }
        }


        [Browsable(true)]
        public int Value
        {
            get { return value; }
            set
            {
                this.value = value;
                updateThumbPosition();
                this.Invalidate();
            }
        }


        [Browsable(true)]
        public int SmallChanges
        {
            get { return smallChanges; }
            set
            {
                smallChanges = value;
                this.Invalidate();
            }
        }


        [Browsable(true)]
        public int PageSize
        {
            get { return pageSize; }
            set
            {
                pageSize = value;
                this.Invalidate();
            }
        }


        /// <summary>
        /// Reads the scroll settings for the bar's own orientation. The client height or width
        /// becomes PageSize, which sets the thumb's proportion in recalc. Refresh repaints at once
        /// instead of waiting for the queued invalidations.
        /// </summary>
        public void update(ScrollableControl c)
        {
            if (vertical)
            {
                this.Maximum = c.VerticalScroll.Maximum;
                this.Value = Math.Min(Math.Max(c.VerticalScroll.Value, 0), this.Maximum);
                this.SmallChanges = c.VerticalScroll.SmallChange;
                this.PageSize = c.ClientSize.Height;
            }
            else
            {
                this.Maximum = c.HorizontalScroll.Maximum;
                this.Value = Math.Min(Math.Max(c.HorizontalScroll.Value, 0), this.Maximum);
                this.SmallChanges = c.HorizontalScroll.SmallChange;
                this.PageSize = c.ClientSize.Width;
            }
            this.Visible = this.Maximum > 0;
            this.Refresh();
        }


        /// <summary>
        /// Leaves PageSize unchanged and does not repaint; in the designer the bar stays visible
        /// even with nothing to scroll.
        /// </summary>
        public void update(ScrollProperties sp)
        {
            this.Maximum = sp.Maximum;
            this.Value = Math.Min(Math.Max(sp.Value, 0), this.Maximum);
            this.SmallChanges = sp.SmallChange;
            this.Visible = (this.Maximum > 0) || this.DesignMode;
        }


        public ColoredScrollBar()
        {
            InitializeComponent();
            this.SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }


        /// <summary>
        /// Inverse of updateThumbPosition, rounded down to a multiple of SmallChanges except at the
        /// end of the track, where the value is exactly Maximum so the end can be reached. Maximum
        /// 2000, TrackSize 189, offset 94: 2000 * 94 / 189 = 994, snapped to 990. Writes the field
        /// directly, so the thumb is neither moved nor repainted. A SmallChanges of zero throws
        /// DivideByZeroException.
        /// </summary>
        protected void updateValue(int thumbpos)
        {
            if (TrackSize > 0)
            {
                value = this.Maximum * thumbpos / TrackSize;
                if (thumbpos < MaxThumbSize - thumbSize)
                    value -= (value % SmallChanges);
                else
                    value = maximum; 

            }
        }


        /// <summary>
        /// Value 1000 of 2000 on a 189-pixel track gives offset 94. Skipped during a drag so the
        /// drag's starting offset stays put, and when Maximum is not positive, avoiding a division
        /// by zero.
        /// </summary>
        protected void updateThumbPosition()
        {
            if( !thumbDrag && Maximum > 0)
                thumbPosition = Math.Min( TrackSize * value / this.Maximum, TrackSize);
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A drag starts only on the thumb, from where the thumb is. Clicks on the track do
            // nothing.
            dragThumbPosition = thumbPosition;
            if (thumbRect.Contains(e.Location))
            {
                thumbDrag = true;
                dragMousePoint = e.Location;
            }
        }


        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Cleared before updateThumbPosition below, which does nothing while a drag is in
            // progress.
            thumbDrag = false;
            mouseHover = false;
            // Commits the offset of a drag that moved the thumb, then derives the position back from
            // the snapped value so the thumb settles on a step. A click that moved nothing leaves
            // the value as it is.
            if (dragThumbPosition != thumbPosition)
            {
                thumbPosition = dragThumbPosition;
                updateValue(thumbPosition);
            }
            updateThumbPosition();
            this.Invalidate();
        }


        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mouseHover = thumbDrag;
            this.Invalidate();
        }


        protected override void OnMouseMove(MouseEventArgs e)
        {
            var h = thumbRect.Contains(e.X, e.Y) || thumbDrag;
            if (h != mouseHover)
            {
                mouseHover = h;
                this.Invalidate();
            }
            if (thumbDrag)
            {
                // drag thumb
                if (vertical)
                    dragThumbPosition = e.Y - dragMousePoint.Y + thumbPosition;
                else
                    dragThumbPosition = e.X - dragMousePoint.X + thumbPosition;
                // The offset is the pointer's movement since the press plus the starting offset:
                // 94, pressed at Y 120, now at Y 150, gives 124, then held within 0..TrackSize.
                dragThumbPosition = Math.Min(dragThumbPosition, TrackSize);
                dragThumbPosition = Math.Max(dragThumbPosition, 0);
                updateValue(dragThumbPosition);
                // Raised on each move with the snapped value, so listeners can scroll while the
                // thumb is still held; Refresh paints at once so the thumb follows the pointer.
                ScrollEventArgs ea = new ScrollEventArgs(ScrollEventType.ThumbTrack, this.value, vertical ? ScrollOrientation.VerticalScroll : ScrollOrientation.HorizontalScroll);
                this.OnScroll(ea); // vyvolání události Scroll
                this.Refresh();
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.DesignMode)
            {
                using (Brush backBrush = new SolidBrush(this.BackColor))
                {
                    e.Graphics.FillRectangle(backBrush, this.ClientRectangle);
                }
            }
            else
            {
                recalc();
                using (Brush backBrush = new SolidBrush(this.BackColor))
                using (Brush thumbBrush = new SolidBrush(this.ForeColor))
                using (Brush activeBrush = new SolidBrush(this.ActiveColor))
                {
                    e.Graphics.FillRectangle(backBrush, this.ClientRectangle);
                    // The highlight shows only on hover and only when the thumb is shorter than
                    // the track, so a bar with nothing to scroll never lights up.
                    e.Graphics.FillRectangle(thumbSize < MaxThumbSize && mouseHover ? activeBrush : thumbBrush, thumbRect);
                }
            }
        }


        protected void recalc()
        {
            if(this.Maximum > 0)
            {
                if (this.Maximum >= MaxThumbSize)
                {
                    // A range at least as long as the track gets a thumb of PageSize's share: 239
                    // * 100 / 2000 = 11, raised to 20 below.
                    thumbSize = MaxThumbSize * this.pageSize / this.Maximum;
                }
                else
                {
                    // A smaller range leaves exactly Maximum pixels of travel, one pixel per unit:
                    // Maximum 100 on 239 pixels gives a 139-pixel thumb.
                    thumbSize = MaxThumbSize - this.Maximum;
                }
            }
            else
            {
                thumbSize = MaxThumbSize;
            }


            thumbSize = Math.Min(thumbSize, MaxThumbSize);
            // The minimum is applied last, so a bar under 20 padded pixels gets a thumb longer
            // than itself.
            thumbSize = Math.Max(thumbSize, MinThumbSize);


            if (vertical)
                thumbRect = new Rectangle(this.Padding.Left,
                    this.Padding.Top + (thumbDrag ? dragThumbPosition : thumbPosition),
                    this.Width - this.Padding.Left - this.Padding.Right, thumbSize);
            else
                thumbRect = new Rectangle(this.Padding.Left + (thumbDrag ? dragThumbPosition : thumbPosition),
                    this.Padding.Top,
                    thumbSize, this.Height - this.Padding.Top - this.Padding.Bottom);
        }
    }
}
