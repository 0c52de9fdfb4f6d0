using System.IO;
using System.Windows.Forms;

namespace DevX85
{
    /// <summary>
    /// Stránka dokumentu v záložce hlavního okna (editor souboru, nastavení, GIT).
    /// </summary>
    public class FormEditor : Form
    {
        private string fileName;
        private bool changed;

        /// <summary>
        /// Nastavením jména se změní text záložky a existující soubor se načte přes LoadData.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set
            {
                fileName = value;
                Text = Path.GetFileName(value);
                if (File.Exists(value)) LoadData();
            }
        }

        /// <summary>
        /// Neuložené změny se v záložce ukazují hvězdičkou.
        /// </summary>
        public bool Changed
        {
            get { return changed; }
            set
            {
                changed = value;
                if (Globals.mainform != null) Globals.mainform.updateText(this, changed ? Text + " *" : Text);
            }
        }

        public virtual void LoadData()
        {
        }

        public virtual void SaveData()
        {
        }

        public virtual void setTheme(Theme t)
        {
            BackColor = t.BackColor;
            ForeColor = t.ControlTextColor;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            setTheme(Globals.currentTheme);
            base.OnLoad(e);
        }

        /// <summary>
        /// Při neuložených změnách se zeptá; Storno nechá stránku otevřenou.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (Changed)
            {
                switch (MessageBox.Show("Uložit změny v " + Text + "?", "DevX85", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes: SaveData(); break;
                    case DialogResult.Cancel: e.Cancel = true; break;
                }
            }
            base.OnFormClosing(e);
        }
    }
}
