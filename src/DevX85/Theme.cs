/*
 * Supplies the environment's colours: the base class returns light, mostly system-derived colours
 * and derived themes override the virtual properties. The ProfessionalColorTable overrides send
 * menu and tool strip painting through those same properties. Each tool strip colour reads
 * ControlColor, SelectedColor or BackColor, so overriding those three also restyles menus and tool
 * strips. The static themes list holds a LightTheme and a DarkTheme instance.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevX85
{
    /// <summary>
    /// Barvy prostředí; základní třída dává světlé systémové barvy, motivy je přepisují.
    /// </summary>
    public class Theme : ProfessionalColorTable
    {
        /// <summary>
        /// Motivy nabízené v menu Nastavení; první je výchozí.
        /// </summary>
        public static List<Theme> themes = new List<Theme> { new LightTheme(), new DarkTheme() };

        /// <summary>
        /// Převede zápis "#RRGGBB" na barvu.
        /// </summary>
        protected static Color HTML(string html)
        {
            // ColorTranslator.FromHtml also accepts named colours such as "Red", not only the hex
            // form.
            return ColorTranslator.FromHtml(html);
        }

        public virtual string Name { get { return "Výchozí motiv"; } }
        public virtual bool DarkImages { get { return false; } }

        /// <summary>
        /// Debugger colours follow the system scheme, except ROM data and the cursor, which are
        /// fixed named colours.
        /// </summary>
        public virtual Color DbgBackColor { get { return SystemColors.Window; } }
        public virtual Color DbgActiveText { get { return SystemColors.WindowText; } }
        public virtual Color DbgInActiveText { get { return SystemColors.GrayText; } }
        public virtual Color DbgRomDataColor { get { return Color.DimGray; } }
        public virtual Color DbgSelectRowColor { get { return SystemColors.Highlight; } }
        public virtual Color DbgCursorColor { get { return Color.Red; } }

        /// <summary>
        /// Assembler text and background follow the system window colours, while the token colours
        /// are fixed.
        /// </summary>
        public virtual Color AsmTextColor { get { return SystemColors.WindowText; } }
        /// <summary>
        /// An alpha of 60 out of 255 makes the selection a translucent wash of the highlight
        /// colour, so the text under it stays readable.
        /// </summary>
        public virtual Color AsmSelectColor { get { return Color.FromArgb(60, SystemColors.Highlight); } }
        public virtual Color AsmCommentColor { get { return Color.Green; } }
        public virtual Color AsmDirectivesColor { get { return Color.Blue; } }
        public virtual Color AsmLabelColor { get { return Color.Maroon; } }
        public virtual Color AsmSubLabelColor { get { return Color.Purple; } }
        public virtual Color AsmStringColor { get { return Color.Teal; } }
        public virtual Color AsmBackColor { get { return SystemColors.Window; } }

        public virtual Color ScrollBarHoverColor { get { return Color.White; } }
        public virtual Color ScrollBarBackColor { get { return Color.LightGray; } }
        public virtual Color ScrollBarThumbColor { get { return Color.WhiteSmoke; } }
        public virtual Color LineNumberColor { get { return Color.Teal; } }
        public virtual Color ActiveBookmarkColor { get { return SystemColors.Window; } }
        public virtual Color BookmarkColor { get { return SystemColors.Control; } }
        public virtual Color ActiveBookmark { get { return SystemColors.Window; } }
        public virtual Color ActiveFormColor { get { return SystemColors.Control; } }
        public virtual Color InActiveFormColor { get { return SystemColors.InactiveCaption; } }
        public virtual Color ControlColor { get { return SystemColors.Control; } }
        public virtual Color ControlTextColor { get { return SystemColors.ControlText; } }
        public virtual Color DisabledTextColor { get { return SystemColors.GrayText; } }
        public virtual Color SelectedColor { get { return SystemColors.Highlight; } }
        public virtual Color BackColor { get { return SystemColors.Window; } }

        // Nabídky a lišty (ToolStripProfessionalRenderer) berou barvy motivu.
        public override Color ToolStripBorder { get { return ControlColor; } }
        /// <summary>
        /// Grips, menu strip, pressed and selected item gradients, borders, image margin and
        /// drop-down background all resolve to ControlColor, so each gradient is drawn flat in a
        /// single colour.
        /// </summary>
        public override Color GripDark { get { return ControlColor; } }
        public override Color GripLight { get { return ControlColor; } }
        public override Color MenuStripGradientBegin { get { return ControlColor; } }
        public override Color MenuStripGradientEnd { get { return ControlColor; } }
        public override Color MenuItemPressedGradientBegin { get { return ControlColor; } }
        public override Color MenuItemPressedGradientMiddle { get { return ControlColor; } }
        public override Color MenuItemPressedGradientEnd { get { return ControlColor; } }
        public override Color MenuBorder { get { return ControlColor; } }
        public override Color MenuItemBorder { get { return ControlColor; } }
        public override Color MenuItemSelectedGradientBegin { get { return ControlColor; } }
        public override Color MenuItemSelectedGradientEnd { get { return ControlColor; } }
        public override Color ImageMarginGradientBegin { get { return ControlColor; } }
        public override Color ImageMarginGradientMiddle { get { return ControlColor; } }
        public override Color ImageMarginGradientEnd { get { return ControlColor; } }
        public override Color ToolStripDropDownBackground { get { return ControlColor; } }
        public override Color CheckBackground { get { return ControlColor; } }
        /// <summary>
        /// Menu selection follows SelectedColor, and checked backgrounds and checked buttons reuse
        /// MenuItemSelected, so overriding SelectedColor alone recolours all three.
        /// </summary>
        public override Color MenuItemSelected { get { return SelectedColor; } }
        public override Color CheckSelectedBackground { get { return MenuItemSelected; } }
        public override Color ButtonCheckedHighlight { get { return MenuItemSelected; } }
        /// <summary>
        /// Tool strip bodies use BackColor rather than ControlColor, so a theme can give tool
        /// strips a different colour from menus.
        /// </summary>
        public override Color ToolStripGradientBegin { get { return BackColor; } }
        public override Color ToolStripGradientMiddle { get { return BackColor; } }
        public override Color ToolStripGradientEnd { get { return BackColor; } }
    }
}
