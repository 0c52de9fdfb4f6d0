using System.Drawing;

namespace DevX85
{
    // Třída slouží pro nastavení barev v tmavém motivu.
    public class DarkTheme : Theme
    {
        // ********* DEBUGGER START ********* //

        /// <summary>
        /// Barva neaktivní editace a pozadí vpravo (tmavě šedá).
        /// </summary>
        public override System.Drawing.Color DbgBackColor
        {
            get { return Color.FromArgb(30, 30, 30); }
        }

        /// <summary>
        /// Barva text pro aktivní editaci.
        /// </summary>
        public override System.Drawing.Color DbgActiveText
        {
            get { return Color.Salmon; }
        }

        /// <summary>
        /// Barva text pro neaktivní editaci.
        /// </summary>
        public override System.Drawing.Color DbgInActiveText
        {
            get { return Color.DimGray; }
        }

        /// <summary>
        /// Barva ROM dat.
        /// </summary>
        public override System.Drawing.Color DbgRomDataColor
        {
            get { return Color.DarkGray; }
        }

        /// <summary>
        /// Barva označeného řádku.
        /// </summary>
        public override System.Drawing.Color DbgSelectRowColor
        {
            get { return Color.DarkRed; }
        }

        /// <summary>
        /// Barva editačního kurzoru.
        /// </summary>
        public override System.Drawing.Color DbgCursorColor
        {
            get { return Color.MediumBlue; }
        }

        // ********* DEBUGGER END ********* //

        // ********* ASM START ********* //
        /// <summary>
        /// Barva textu v editoru (světle šedá).
        /// </summary>
        public override System.Drawing.Color AsmTextColor
        {
            get { return HTML("#C0C0C0"); }
        }

        /// <summary>
        /// Barva označené oblasti v editoru.
        /// </summary>
        public override System.Drawing.Color AsmSelectColor
        {
            // Alpha 80 keeps the selection translucent, so the text under it stays visible.
            get { return Color.FromArgb(80, 180, 180, 255); }
        }

        public override System.Drawing.Color AsmCommentColor
        {
            get { return HTML("#75715E"); }
        }

        public override System.Drawing.Color AsmDirectivesColor
        {
            get { return HTML("#CC604B"); }
        }

        public override System.Drawing.Color AsmLabelColor
        {
            get { return HTML("#569CD6"); }
        }

        public override System.Drawing.Color AsmSubLabelColor
        {
            get { return HTML("#8080FA"); }
        }

        public override System.Drawing.Color AsmStringColor
        {
            get { return HTML("#D69D85"); }
        }

        public override System.Drawing.Color AsmBackColor
        {
            get { return HTML("#202020"); }
        }
        // ********* ASM END ********* //

        /// <summary>
        /// Pro tmavý motiv se v konfigurátoru použijí tmavé ikony šablon.
        /// </summary>
        public override bool DarkImages { get { return true; } }

        /// <summary>
        /// Název motivu, který se zobrazuje v nabídce.
        /// </summary>
        public override string Name { get { return "Tmavý motiv"; } }

        /// <summary>
        /// Barva když kurzor ukazuje na posuvník horizontálního/vertikálního rolování.
        /// </summary>
        public override System.Drawing.Color ScrollBarHoverColor
        {
            get
            {
                return System.Drawing.Color.Gray;
            }
        }

        /// <summary>
        /// Barva pozadí posuvníku, nad kterým se posouvá "táhlo" pro posouvání.
        /// </summary>
        public override System.Drawing.Color ScrollBarBackColor
        {
            get
            {
                return System.Drawing.Color.Black;
            }
        }

        /// <summary>
        /// Barva táhla pro posouvání.
        /// </summary>
        public override System.Drawing.Color ScrollBarThumbColor
        {
            get
            {
                return System.Drawing.Color.DimGray;
            }
        }

        /// <summary>
        /// Barva výpisu čísla dané řádky vlevo.
        /// </summary>
        public override Color LineNumberColor
        {
            get
            {
                return System.Drawing.Color.FromArgb(40, 144, 175);
            }
        }

        /// <summary>
        /// Barva aktivní záložky.
        /// </summary>
        public override Color ActiveBookmarkColor
        {
            get
            {
                // světle modrá #B0CBF1
                return System.Drawing.Color.FromArgb(176, 203, 241);
            }
        }

        /// <summary>
        /// Barva záložky.
        /// </summary>
        public override Color BookmarkColor
        {
            get
            {
                // A dimmer shade of the active bookmark colour, so the two can be told apart.
                return System.Drawing.Color.FromArgb(141, 163, 193);
            }
        }

        /// <summary>
        /// Barva formuláře, který je aktuálně aktivní. Využívá se pro design.
        /// </summary>
        public override Color ActiveFormColor
        {
            get
            {
                // Matches ControlColor, while the inactive form colour matches BackColor.
                return System.Drawing.Color.FromArgb(60, 60, 60);
            }
        }

        /// <summary>
        /// Barva formuláře, který není aktivní. Využívá se pro design.
        /// </summary>
        public override Color InActiveFormColor
        {
            get
            {
                return System.Drawing.Color.FromArgb(40, 40, 40);
            }
        }

        /// <summary>
        /// Barva pozadí prvků na formuláři, kde jsou nejčastěji komponenty (pozor není to "pozadí").
        /// </summary>
        public override Color ControlColor
        {
            get
            {
                return System.Drawing.Color.FromArgb(60, 60, 60);
            }
        }

        /// <summary>
        /// Barva textu pro prvky na formuláři "ControlColor".
        /// </summary>
        public override Color ControlTextColor
        {
            get
            {
                return System.Drawing.Color.LightGray;
            }
        }

        /// <summary>
        /// Barva zakázaného textu.
        /// </summary>
        public override Color DisabledTextColor
        {
            get
            {
                return System.Drawing.Color.DimGray;
            }
        }

        /// <summary>
        /// Barva označeného textu. Např. v horní liště pro vybrané menu.
        /// </summary>
        public override Color SelectedColor
        {
            get
            {
                return System.Drawing.Color.DimGray;
            }
        }

        /// <summary>
        /// Barva pozadí okna.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return System.Drawing.Color.FromArgb(40, 40, 40);
            }
        }
    }
}
