/*
 * Builds a two-column settings page for the current project, in which each row pairs a control
 * with a getter and a setter on Globals.project. The row builders append to the parallel loaders
 * and savers lists, so LoadData copies project values into the controls and SaveData copies them
 * back and saves the project. The loading flag stops the change events raised during LoadData from
 * setting Changed, so only user edits mark the page dirty. Drop-down lists offer assembler files
 * from the source folder and map names from the tools folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DevX85
{
    /// <summary>
    /// The "Nastavení projektu" page: edits the settings of Globals.project; SaveData writes them
    /// back and saves the project file.
    /// </summary>
    public class SetupForm : FormEditor
    {
        /// <summary>
        /// One entry per row, in the same order as savers.
        /// </summary>
        private readonly List<Action> loaders = new List<Action>();
        private readonly List<Action> savers = new List<Action>();
        /// <summary>
        /// True only while LoadData runs, so that edited ignores changes made by the program.
        /// </summary>
        private bool loading;
        /// <summary>
        /// Layout cursor: x is the current column's left edge and y is the top of the next row.
        /// </summary>
        private int x, y;

        /// <summary>
        /// Read on every use, so loaders and savers always work on whatever project is current at
        /// that moment.
        /// </summary>
        private static Project85 P { get { return Globals.project; } }

        public SetupForm()
        {
            Text = Globals.SETUP_TITLE;
            AutoScroll = true;
            Font = new Font("Microsoft Sans Serif", 10F);
            // A missing source folder gives an empty list instead of an exception; the file names
            // are sorted by name.
            string[] asm = Directory.Exists(P.SourcePath) ? Directory.GetFiles(P.SourcePath, "*." + Globals.ASMFILE_EXT).Select(Path.GetFileName).OrderBy(f => f).ToArray() : new string[0];
            // Map names are offered without their extension, in the order the folder returns them.
            string[] maps = Directory.Exists(Globals.getToolsDir()) ? Directory.GetFiles(Globals.getToolsDir(), "*.map").Select(Path.GetFileNameWithoutExtension).ToArray() : new string[0];

            column(20);
            heading("Překlad");
            text("Hlavní zdrojový soubor", asm, () => P.MainASMFile, v => P.MainASMFile = v);
            text("ROM modul", asm, () => P.ExRom, v => P.ExRom = v);
            text("Zavaděč", asm, () => P.LoaderASMFile, v => P.LoaderASMFile = v);
            text("Logo", asm, () => P.LogoFile, v => P.LogoFile = v);
            check("Vytvořit .inc hlavního programu", () => P.CreateMainInc, v => P.CreateMainInc = v);
            heading("Páska");
            text("Jméno na pásce", null, () => P.TapeName, v => P.TapeName = v);
            number("Číslo na pásce", () => P.TapeNumber, v => P.TapeNumber = v);
            check("Vytvořit soubor .pmd", () => P.CreatePmd, v => P.CreatePmd = v);
            check("Vytvořit soubor .ptp", () => P.CreateTape, v => P.CreateTape = v);
            heading("PAX");
            // Text that does not parse as a number is dropped, and the previous rate stays.
            text("Přenosová rychlost", new[] { "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200" },
                () => P.Baudrate.ToString(), v => { int b; if (int.TryParse(v, out b)) P.Baudrate = b; });

            // The second column starts at x 480, and y goes back to the top so both columns begin
            // level.
            column(480);
            heading("Emulátor");
            choice("Počítač", new[] { "PMD 85-1", "PMD 85-2", "PMD 85-2A", "PMD 85-3", "X85" }, () => P.PMDVersion, v => P.PMDVersion = v);
            choice("Barvy", new[] { "Blikání", "Odstíny šedi", "Barevně", "ColorAce" }, () => P.Colormode, v => P.Colormode = v);
            choice("Spuštění", new[] { "Nahrát do paměti", "Nahrát a spustit", "Vložit pásku", "Vložit pásku a nahrát", "Vložit ROM modul" }, () => P.RunConfig, v => P.RunConfig = v);
            choice("Joystick", new[] { "Žádný", "GPIO A", "GPIO B" }, () => P.Joystick, v => P.Joystick = v);
            text("Monitor", maps, () => P.Monitor, v => P.Monitor = v);
            check("Zrychlení (boost)", () => P.Boost, v => P.Boost = v);
            check("Myš", () => P.Mouse, v => P.Mouse = v);
            check("Interface MIF 85", () => P.MIF85, v => P.MIF85 = v);
            check("Disková jednotka PMD 32", () => P.PMD32, v => P.PMD32 = v);
            text("Další parametry emulátoru", null, () => P.CmdLineArg, v => P.CmdLineArg = v);

            // Runs after every row has registered its loader, so all controls get filled.
            LoadData();
        }

        private void column(int left)
        {
            x = left;
            y = 15;
        }

        private void heading(string caption)
        {
            Label l = new Label();
            l.Text = caption;
            l.Font = new Font(Font, FontStyle.Bold);
            l.SetBounds(x, y + 8, 420, 22);
            Controls.Add(l);
            // A heading takes 32 pixels, 4 more than a row, which leaves a gap above each group.
            y += 32;
        }

        // Přidá řádek s popiskem vlevo a ovládacím prvkem vpravo.
        private void row(string caption, Control c, Action load, Action save)
        {
            if (caption != null)
            {
                Label l = new Label();
                l.Text = caption;
                l.SetBounds(x, y + 3, 200, 20);
                Controls.Add(l);
            }
            // Checkboxes pass a null caption and show their own text, so that text becomes their
            // accessible name.
            c.AccessibleName = caption ?? c.Text;
            // Without a caption the control spans both the label and field widths, since 420 = 200
            // + 220.
            c.SetBounds(caption == null ? x : x + 200, y, caption == null ? 420 : 220, 24);
            Controls.Add(c);
            loaders.Add(load);
            savers.Add(save);
            // Each row advances 28 pixels, which is 24 for the control plus a 4-pixel gap.
            y += 28;
        }

        private void edited(object sender, EventArgs e)
        {
            if (!loading) Changed = true;
        }

        /// <summary>
        /// A plain text box, or an editable combo box offering items when items is not null.
        /// </summary>
        private void text(string caption, string[] items, Func<string> get, Action<string> set)
        {
            Control c;
            if (items == null)
                c = new TextBox() { BorderStyle = BorderStyle.FixedSingle };
            else
            {
                ComboBox cb = new ComboBox() { FlatStyle = FlatStyle.Flat };
                cb.Items.AddRange(items);
                c = cb;
            }
            // A null project value shows as empty text, and saving trims surrounding whitespace
            // before the setter runs.
            row(caption, c, () => c.Text = get() ?? "", () => set(c.Text.Trim()));
            c.TextChanged += edited;
        }

        private void check(string caption, Func<bool> get, Action<bool> set)
        {
            CheckBox c = new CheckBox() { Text = caption };
            row(null, c, () => c.Checked = get(), () => set(c.Checked));
            c.CheckedChanged += edited;
        }

        private void number(string caption, Func<int> get, Action<int> set)
        {
            // The project value must lie in 0 to 255, because NumericUpDown rejects a Value
            // outside its Minimum and Maximum.
            NumericUpDown c = new NumericUpDown() { Minimum = 0, Maximum = 255, BorderStyle = BorderStyle.FixedSingle };
            row(caption, c, () => c.Value = get(), () => set((int)c.Value));
            c.ValueChanged += edited;
        }

        /// <summary>
        /// A drop-down list of the enum T; names gives the Czech text of each value in declaration
        /// order.
        /// </summary>
        private void choice<T>(string caption, string[] names, Func<T> get, Action<T> set)
        {
            // names[i] labels values[i]; the loader looks up the current value's index and the
            // saver maps the selected index back, so index 2 of Počítač stands for the third enum
            // value.
            Array values = Enum.GetValues(typeof(T));
            ComboBox c = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, FlatStyle = FlatStyle.Flat };
            c.Items.AddRange(names);
            // A value that is not found gives index -1, which leaves nothing selected.
            row(caption, c, () => c.SelectedIndex = Array.IndexOf(values, get()), () => set((T)values.GetValue(c.SelectedIndex)));
            c.SelectedIndexChanged += edited;
        }

        public override void LoadData()
        {
            // Loaders set Text, Checked, Value or SelectedIndex, which raise change events that
            // edited must ignore here.
            loading = true;
            foreach (Action a in loaders) a();
            loading = false;
        }

        public override void SaveData()
        {
            // Every saver runs in row order before the file is written, and Changed is cleared
            // only after Save returns.
            foreach (Action a in savers) a();
            P.Save();
            Changed = false;
        }

        public override void setTheme(Theme t)
        {
            base.setTheme(t);
            // Only direct children are recoloured, which covers every label and field because row
            // and heading add them straight to the form.
            foreach (Control c in Controls)
            {
                c.BackColor = t.BackColor;
                c.ForeColor = t.ControlTextColor;
            }
        }
    }
}
