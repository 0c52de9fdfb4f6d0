/*
 * Supplies the light colour palette by overriding the Theme base class's properties. Some values
 * are parsed from hex strings through the inherited HTML helper, while the rest use named or RGB
 * colours. Many ToolStrip and menu colours return another property of this class rather than a
 * literal. Most follow ControlColor, while the menu selection and check colours follow
 * SelectedColor and the toolbar gradients follow BackColor. Because these lookups go through
 * overridable properties, changing one of those base colours here or in a subclass recolours every
 * property that depends on it.
 */
using System;
using System.Drawing;

namespace DevX85
{
    class LightTheme : Theme
    {
        public override Color DbgBackColor
        {
            get { return HTML("#FDF6E4"); }
        }
        public override Color DbgActiveText
        {
            get { return HTML("#74A106"); }
        }
        public override Color DbgInActiveText
        {
            get { return Color.LightGray; }
        }
        public override Color DbgRomDataColor
        {
            get { return Color.DimGray; }
        }
        public override Color DbgSelectRowColor
        {
            get { return Color.Yellow; }
        }
        public override Color DbgCursorColor
        {
            // Same LightBlue as SelectedColor, but written as a separate literal, so changing one
            // leaves the other as it is.
            get { return Color.LightBlue; }
        }
        public override Color AsmTextColor
        {
            get { return HTML("#000000"); }
        }
        public override Color AsmCommentColor
        {
            get { return HTML("#42A64A"); }
        }
        public override Color AsmDirectivesColor
        {
            get { return HTML("#FF1010"); }
        }
        public override Color AsmLabelColor
        {
            get { return HTML("#0000CA"); }
        }
        public override Color AsmSubLabelColor
        {
            get { return HTML("#4040FA"); }
        }
        public override Color AsmStringColor
        {
            get { return HTML("#00B25C"); }
        }
        /// <summary>
        /// Same "#FCFCFA" as BackColor, but written as a separate literal, so the editor and window
        /// backgrounds can drift apart if only one is edited.
        /// </summary>
        public override Color AsmBackColor
        {
            get { return HTML("#FCFCFA"); }
        }
        /// <summary>
        /// Fixed false for this palette; anything choosing image sets by this flag gets the
        /// non-dark variant.
        /// </summary>
        public override bool DarkImages
        {
            get
            {
                return false;
            }
        }

        public override String Name
        {
            get { return "Světlý motiv"; }
        }
        public override Color ScrollBarHoverColor
        { 
            get { return Color.White;
            }
        }

        public override Color ScrollBarBackColor
        {
            get
            {
                return Color.LightGray;
            }
        }

        public override Color ScrollBarThumbColor
        {
            get
            {
                return Color.WhiteSmoke;
            }
        }

        public override Color LineNumberColor
        {
            get
            {
                return Color.Teal;
            }
        }

        public override Color ActiveBookmarkColor
        {
            get
            {
                return Color.White;
            }
        }
        /// <summary>
        /// RGB 200,200,200 is a light gray, unlike ActiveBookmark below at 60,60,60.
        /// </summary>
        public override Color BookmarkColor
        {
            get
            {
                return Color.FromArgb(200,200,200); 
            }
        }

        /// <summary>
        /// Distinct from ActiveBookmarkColor (white); the two names differ only by the Color
        /// suffix, so they are easy to swap by mistake.
        /// </summary>
        public override Color ActiveBookmark
        {
            get
            {
                return Color.FromArgb(60, 60, 60);
            }
        }

        /// <summary>
        /// LightGray like ControlColor, but as its own literal rather than a reference to
        /// ControlColor.
        /// </summary>
        public override Color ActiveFormColor
        {
            get
            {
                return Color.LightGray; 
            }
        }
        public override Color InActiveFormColor{
            get
            {
                return Color.DimGray; 
            }
        }
        /// <summary>
        /// Source colour for most ToolStrip and menu overrides below, including borders, grips,
        /// gradients, image margin, drop-down and check backgrounds; editing it recolours all of
        /// them at once.
        /// </summary>
        public override Color ControlColor
        {
            get
            {
                return Color.LightGray;
            }
        }
        public override Color ControlTextColor
        {
            get
            {
                return Color.Black;
            }
        }
        public override Color DisabledTextColor
        {
            get
            {
                return Color.Gray;
            }
        }

        /// <summary>
        /// Feeds MenuItemSelected, which in turn feeds CheckSelectedBackground and
        /// ButtonCheckedHighlight, so all three resolve to LightBlue.
        /// </summary>
        public override Color SelectedColor
        {
            get
            {
                return Color.LightBlue;
            }
        }
        public override Color BackColor
        {
            get
            {
                return HTML("#FCFCFA");
            }
        }
        // ToolStrip
        public override Color ToolStripBorder
        {
            get
            {
                return ControlColor;
            }
        }
        public override Color GripDark
        {
            get
            {
                return ControlColor;
            }
        }
        public override Color GripLight
        {
            get
            {
                return ControlColor;
            }
        }
        /// <summary>
        /// Gradient begin and end both return ControlColor, so the menu strip is drawn as a flat
        /// LightGray fill.
        /// </summary>
        public override Color MenuStripGradientBegin
        {
            get
            {
                return ControlColor;
            }
        }
        public override Color MenuStripGradientEnd
        {
            get
            {
                return ControlColor;
            }
        }
        public override Color MenuItemPressedGradientMiddle
        {
            get
            {
                return ControlColor;
            }
        }
        /// <summary>
        /// Selection highlight comes from SelectedColor rather than ControlColor, so hovered items
        /// stand out against the LightGray menu.
        /// </summary>
        public override Color MenuItemSelected
        {
            get
            {
                return SelectedColor;
            }
        }
        public override Color MenuBorder
        {
            get
            {
                return ControlColor;
            }
        }
        public override Color MenuItemBorder
        {
            get
            {
                return ControlColor;
            }
        }
        public override Color MenuItemSelectedGradientBegin
        {
            get
            {
                return ControlColor;
            }
        }
        public override Color MenuItemSelectedGradientEnd
        {
            get
            {
                return ControlColor;
            }
        }
        /// <summary>
        /// Begin, middle and end of the pressed gradient all return ControlColor, so a pressed item
        /// looks the same as the surrounding menu.
        /// </summary>
        public override Color MenuItemPressedGradientBegin
        {
            get
            {
                return ControlColor;
            }
        }
        public override Color MenuItemPressedGradientEnd
        {
            get
            {
                return ControlColor;
            }
        }
        public override Color ImageMarginGradientBegin
        {
            get
            {
                return ControlColor;
            }
        }
        public override Color ImageMarginGradientMiddle
        {
            get
            {
                return ControlColor;
            }
        }
        public override Color ImageMarginGradientEnd
        {
            get
            {
                return ControlColor;
            }
        }
        public override Color ToolStripDropDownBackground
        {
            get
            {
                return ControlColor;
            }
        }
        public override Color CheckBackground
        {
            get
            {
                return ControlColor;
            }
        }
        /// <summary>
        /// Goes through MenuItemSelected rather than SelectedColor directly; the full chain is
        /// CheckSelectedBackground, MenuItemSelected, SelectedColor, then LightBlue.
        /// </summary>
        public override Color CheckSelectedBackground
        {
            get
            {
                return MenuItemSelected;
            }
        }
        public override Color ButtonCheckedHighlight
        {
            get
            {
                return MenuItemSelected;
            }
        }
        /// <summary>
        /// The toolbar gradients use BackColor ("#FCFCFA") rather than ControlColor. All three
        /// stops are equal, so toolbars are flat and lighter than the LightGray menus.
        /// </summary>
        public override Color ToolStripGradientBegin
        {
            get
            {
                return BackColor;
            }
        }
        public override Color ToolStripGradientEnd
        {
            get
            {
                return BackColor;
            }
        }
        public override Color ToolStripGradientMiddle
        {
            get
            {
                return BackColor;
            }
        }


    }

}
