/*
 * Shows sprites as a vertical column of square thumbnails, one tileSize each, kept sorted by name
 * and scrolled by the mouse wheel or an attached ColoredScrollBar. verticalOffset, in pixels from
 * the top of the column, is shared by painting, hit testing and the scroll bar.
 * updateVerticalOffset clamps it and passes it on through updateScrollbar. Clicks and list edits
 * change the selection, and SelectItem tells listeners which sprite is now selected.
 */
using DevX85.ColoredScrollbar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevX85
{
	public class SpriteList : UserControl
	{
		public delegate void SelectItemHandler(object sender, int newindex, Sprite sprite);
		[Category("Action")]
		[Description("Vyvolá se, pokud došlo ke změně vybrané položky")]
		public event SelectItemHandler SelectItem;

		#region properties
		public int SelectedIndex
		{
			get { return selected; }
			// Any index outside 0 to Count − 1 becomes -1, meaning no selection. The view scrolls
			// to the item, and SelectItem is raised every time, even when the index is unchanged.
			set
			{
				if (value < -1 || value >= spriteList.Count)
				{
					selected = -1;
				}
				else
				{
					selected = value;
				}
				EnsureVisibility();
				OnSelectItem(selected, SelectedSprite);
				Invalidate();
			}
		}

		public Sprite SelectedSprite
		{
			get
			{
				if (selected <0 || selected >= spriteList.Count)
				{
					return null;
				}
				return spriteList[selected];
			}
		}

		protected virtual void OnSelectItem(int newindex, Sprite sprite)
		{
			if (SelectItem != null)
			{
				SelectItem(this, newindex, sprite);
			}
		}

		public int TileSize
		{
			get { return tileSize; }
			// Re-clamps the scroll offset, since the document height depends on the tile size.
			set { tileSize = value; updateVerticalOffset(); Invalidate(); }
		}

		public ColoredScrollBar VerticalScrollBar
		{
			get { return vsb; }
			// Subscribes to the bar's Scroll event, so from then on the bar drives verticalOffset.
			set { vsb = value; vsb.Scroll += Vsb_Scroll; Invalidate(); }
		}

		public int DocumentHeight
		{
			get
			{
				// E.g. 3 sprites with 128-pixel tiles give 384.
				return spriteList.Count * tileSize;
			}
		}

		public int Count
		{
			get { return spriteList.Count; }
		}

		public Sprite getSprite(int index)
		{
			if (index < 0 || index >= spriteList.Count)
				return null;
			return spriteList[index];
		}
		#endregion properties
		#region members

		private int tileSize = 128;
		// spritelist
		private List<Sprite> spriteList;
		private int selected = -1;
		private int verticalOffset;
		private ColoredScrollBar vsb;
		private IContainer components;
		#endregion members
		#region methods

		public SpriteList() : base()
		{
			InitializeComponent();
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			UpdateStyles();
			spriteList = new List<Sprite>();
			MouseWheel += SpriteList_MouseWheel;
			updateScrollbar();
		}

		private void SpriteList_MouseWheel(object sender, MouseEventArgs e)
		{
			// Each wheel event moves one whole tile, towards the top for a positive Delta;
			// updateVerticalOffset then clamps the result.
			verticalOffset += Math.Sign(e.Delta) * -tileSize;
			updateVerticalOffset();
			Invalidate();
		}

		private void Vsb_Scroll(object sender, ScrollEventArgs e)
		{
			// Takes the bar's value as is; updateScrollbar gives the bar the same range that
			// updateVerticalOffset allows.
			verticalOffset = e.NewValue;
			Invalidate();
		}

		/// <summary>
		/// Moves the view as little as possible so that the whole selected tile is visible; the top
		/// edge takes priority when the tile is taller than the control. The scroll bar follows.
		/// </summary>
		public void EnsureVisibility()
		{
			if (SelectedIndex == -1)
				return;
			int itemOffset = SelectedIndex * tileSize;
			if (itemOffset < verticalOffset)
			{
				verticalOffset = itemOffset;
			}
			if (itemOffset + tileSize > verticalOffset + Height)
			{
				verticalOffset = itemOffset + tileSize - Height;
			}
			if (verticalOffset < 0)
				verticalOffset = 0;
			updateScrollbar();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Brush back = new SolidBrush(BackColor);
			e.Graphics.FillRectangle(back, ClientRectangle);

			// Tiles wholly above the view are skipped, and the loop stops after the first tile
			// that reaches past the bottom edge. Thumbnails come from each sprite's cache.
			int visibleOffsetTop = -verticalOffset;
			for (int i = 0; i < spriteList.Count; i++)
			{
				Sprite s = spriteList[i];
				if (visibleOffsetTop + tileSize > 0)
				{
					e.Graphics.DrawImage(s.getThumb(tileSize, tileSize), 0, visibleOffsetTop);
					// The selected tile gets a translucent blue overlay (alpha 60) over its
					// thumbnail.
					if (i == selected)
						using (Brush sel = new SolidBrush(Color.FromArgb(60, 0, 0, 255)))
							e.Graphics.FillRectangle(sel, new Rectangle(0, visibleOffsetTop, tileSize, tileSize));
				}
				visibleOffsetTop += tileSize;
				if (visibleOffsetTop > Height)
					break;
			}
			back.Dispose();
		}

		/// <summary>
		/// The selection follows its sprite to the sprite's new place.
		/// </summary>
		public void sort()
		{
			Sprite s = SelectedSprite;
			// CompareTo on strings is culture-sensitive. With no selection, IndexOf finds no match
			// and selected stays -1.
			spriteList.Sort((x, y) => x.Name.CompareTo(y.Name));
			selected = spriteList.IndexOf(s);
		}

		public void AddSprite(Sprite s)
		{
			spriteList.Add(s);
			sort();
			// The new sprite is found by reference after sorting and selected through
			// SelectedIndex, which scrolls to it and raises SelectItem.
			for (int i = 0; i < spriteList.Count; i++)
			{
				if (spriteList[i] == s)
				{
					SelectedIndex = i;
					break;
				}
			}
			Invalidate();
			updateScrollbar();
		}

		/// <summary>
		/// The next sprite, or the last one, becomes the selection and SelectItem is raised for it;
		/// an empty list leaves the selection at -1.
		/// </summary>
		public void RemoveSelectedSprite()
		{
			if (selected == -1)
				return;
			spriteList.RemoveAt(selected);
			if (selected >= spriteList.Count)
				selected = spriteList.Count - 1;
			OnSelectItem(selected, SelectedSprite);
			Invalidate();
			updateScrollbar();
		}

		private void updateVerticalOffset()
		{
			// Clamps to the range 0 to DocumentHeight − Height, and the outer Max gives 0 when all
			// tiles fit. E.g. 384 pixels of tiles in a 300-pixel control allow 0 to 84.
			int newValue = Math.Max(0, Math.Min(verticalOffset, DocumentHeight - Height));
			if (newValue != verticalOffset)
				Invalidate();
			verticalOffset = newValue;
			updateScrollbar();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			updateVerticalOffset();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// With tileSize 128 and offset 200, a click at y 100 selects (100 + 200) / 128 = 2. A
			// click below the last tile gives an index past the end, which clears the selection.
			SelectedIndex = (e.Y + verticalOffset) / tileSize;
		}

		/// <summary>
		/// Also drops the selection and brings the view and scroll bar back to the top.
		/// </summary>
		public void Clear()
		{
			spriteList.Clear();
			selected = -1;
			updateVerticalOffset();
		}

		protected void updateScrollbar()
		{
			if (vsb != null)
			{
				// Maximum is the scrollable range rather than the document height, PageSize is the
				// visible height, and the value is kept within Maximum.
				vsb.Maximum = Math.Max(0, DocumentHeight - Height);
				vsb.PageSize = Height;
				vsb.SmallChanges = 1;
				vsb.Value = Math.Min(verticalOffset, vsb.Maximum);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion methods
	}
}
