/*
 * Exercises the project settings page and git initialisation through MainForm's private handlers,
 * reached by reflection through Ide. Settings controls are found by their AccessibleName captions.
 * Edits mark the page changed, and SaveData writes the project file. Reloading that file from disk
 * then confirms each stored value.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DevX85.Tests
{
    public class ShellFormsTests
    {
        static Control input(Form page, string caption)
        {
            // Searches only the page's direct child controls. Single throws when no control or
            // more than one control carries the caption, so a renamed or duplicated caption fails
            // the test.
            return page.Controls.Cast<Control>().Single(c => c.AccessibleName == caption);
        }

        [Fact]
        public void SettingsPageSavesTheProjectFile()
        {
            using (MainForm f = Ide.Open(out string file))
            {
                // Calls the click handler directly with a null sender, and the SetupForm it shows
                // is then taken from Application.OpenForms.
                Ide.Call(f, "setupToolStripMenuItem_Click", null, EventArgs.Empty);
                SetupForm s = Application.OpenForms.OfType<SetupForm>().Single();
                Assert.Equal("Nastavení projektu", s.Text);
                Assert.False(s.Changed);
                input(s, "Jméno na pásce").Text = "HRA";
                ((NumericUpDown)input(s, "Číslo na pásce")).Value = 5;
                ((ComboBox)input(s, "Počítač")).SelectedIndex = 4;
                ((ComboBox)input(s, "Spuštění")).SelectedIndex = 3;
                ((CheckBox)input(s, "Myš")).Checked = true;
                // The baud rate is typed as text into its control and stored back as the number
                // 57600.
                input(s, "Přenosová rychlost").Text = "57600";
                // Any of the edits above sets Changed, and SaveData clears it after writing.
                Assert.True(s.Changed);
                s.SaveData();
                Assert.False(s.Changed);

                // Reloads from disk rather than reading Globals.project, so only values that were
                // actually written can pass.
                Project85 q = Project85.LoadFromFile(file);
                Assert.Equal("HRA", q.TapeName);
                Assert.Equal(5, q.TapeNumber);
                // Combo index 4 is expected to map to pmdVer.X85, and Spuštění index 3 to
                // runCfg.TAPELOAD.
                Assert.Equal(Project85.pmdVer.X85, q.PMDVersion);
                Assert.Equal(Project85.runCfg.TAPELOAD, q.RunConfig);
                Assert.True(q.Mouse);
                Assert.Equal(57600, q.Baudrate);
                // A field the page never touched keeps its template value through the save.
                Assert.Equal("main.asm", q.MainASMFile);
            }
        }

        [Fact]
        public void GitInitMakesTheProjectGittedAndShowsItsPage()
        {
            using (MainForm f = Ide.Open(out string file))
            {
                // A fresh template copy starts without git, and the handler both marks the project
                // and creates .git in its folder.
                Assert.False(Globals.project.Gitted);
                Ide.Call(f, "gitInitToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.True(Globals.project.Gitted);
                Assert.True(Directory.Exists(Path.Combine(Path.GetDirectoryName(file), ".git")));

                // doEdit with the git title opens the git page, and its status text must mention
                // the project file.
                Ide.Call(f, "doEdit", Globals.GIT_TITLE);
                GitForm g = Application.OpenForms.OfType<GitForm>().Single();
                Assert.Contains("Program.x85", Ide.Field<TextBox>(g, "tbStatus").Text);
            }
        }
    }
}
