/*
 * Drives the IDE from start to finish through private handlers and fields reached by reflection
 * through Ide. It covers creating a project from a per-user template, tab switching and closing,
 * handing the manual and project folder to the system opener, saving settings and editors, the
 * recent-projects list, file-type lookup, new files, theme persistence, the close prompt and the
 * manual windows. Most tests open a fresh template copy with Ide.Open, which sets Globals.project,
 * and then check both in-memory state and files on disk. Modal dialogs are answered through
 * Ide.Answer, registered before the action that shows them. Shared state outside temp folders is
 * put back afterwards: the per-user template folder, registry keys, settings and BROWSER.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevX85.Properties;
using Microsoft.Win32;
using Xunit;

namespace DevX85.Tests
{
    public class ShellTests
    {
        [Fact]
        public void CreateFromPerUserTemplateOpensTheProjectWithItsTree()
        {
            // Places a per-user template under LocalUserAppDataPath, copied from the built-in
            // Program template.
            string own = Path.Combine(Application.LocalUserAppDataPath, "templates", "Vlastní");
            Ide.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "Program"), own);
            File.Delete(Path.Combine(own, "icon.png"));   // a template without an icon
            try
            {
                using (MainForm f = Ide.Start())
                {
                    // After Start the project chooser is among the open forms, and the test fills
                    // it in as a user would.
                    Configurator c = (Configurator)Application.OpenForms.OfType<Configurator>().First();
                    string dir = Path.Combine(Path.GetTempPath(), "devx85-" + Guid.NewGuid().ToString("N"));
                    Ide.Field<TextBox>(c, "textBoxPath").Text = dir;
                    Ide.Field<TextBox>(c, "textBoxProject").Text = "Demo";
                    ListView list = Ide.Field<ListView>(c, "listView");
                    // The built-in template is listed first and the per-user one second, even
                    // though it has no icon.png.
                    Assert.Equal(new[] { "Program", "Vlastní" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                    list.Items[1].Selected = true;
                    // Creates the project from the selected per-user template in dir/Demo, named
                    // after textBoxProject, and opens it.
                    Ide.Call(c, "buttonCreate_Click", null, EventArgs.Empty);

                    Assert.Equal("Demo.x85", Globals.project.FileName);
                    Assert.True(File.Exists(Path.Combine(dir, "Demo", "src", "main.asm")));
                    // The created project must not contain a tooltip.txt.
                    Assert.False(File.Exists(Path.Combine(dir, "Demo", "tooltip.txt")));
                    TreeView tree = Ide.Field<TreeView>(f, "projectExplorer");
                    // main.asm sits two levels below the root node, so the check gathers the
                    // root's grandchildren.
                    Assert.Contains("main.asm", tree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text));
                    // The newly created project must head the recent-projects list.
                    Assert.Equal(Path.Combine(dir, "Demo", "Demo.x85"), Globals.mruList.FileInfos.First().FullName);
                }
            }
            finally
            {
                // Removes the per-user template even when the test fails, so other tests see only
                // the built-in template.
                Directory.Delete(own, true);
            }
        }

        [Fact]
        public void OpeningAnotherProjectClosesEveryPageOfThePrevious()
        {
            using (MainForm f = Ide.Open(out string first))
            {
                Ide.Call(f, "doEdit", Globals.SETUP_TITLE);
                Ide.Call(f, "doEdit", Path.Combine(Globals.project.SourcePath, "main.asm"));
                Ide.Call(f, "doEdit", Globals.GIT_TITLE);
                // Opens a second project while three kinds of page are open: settings, a source
                // file and git.
                f.openProject(Ide.NewProject());
                // Every tab must be closed, and no editor form may survive the switch.
                Assert.Equal(0, Ide.Field<DevX85.TabControl.ColoredTabControl>(f, "coloredTabControl").PageCount);
                Assert.Empty(Application.OpenForms.OfType<FormEditor>());
            }
        }

        [Fact]
        public void TabSwitchReportsThePreviousTabAndPaintsWithoutColors()
        {
            using (MainForm f = Ide.Open(out string project))
            {
                var tabs = Ide.Field<DevX85.TabControl.ColoredTabControl>(f, "coloredTabControl");
                string main = Path.Combine(Globals.project.SourcePath, "main.asm");
                Ide.Call(f, "doEdit", main);
                Ide.Call(f, "doEdit", Globals.SETUP_TITLE);
                // old starts at -2 so the check below can tell whether the event fired at all.
                int setup = tabs.ActivePage, old = -2;
                tabs.BookmarkActivating += (s, index, data, oldindex) => old = oldindex;
                // main.asm was opened just before the settings page, so its tab is the one before
                // it. For example, if main.asm is page 0 and settings is page 1, reselecting
                // main.asm makes ActivePage 0 and the event reports 1 as the old index.
                Ide.Call(f, "doEdit", main);   // the open file's tab is selected again
                Assert.Equal(setup - 1, tabs.ActivePage);
                Assert.Equal(setup, old);

                tabs.ActiveColor = null;       // no colour: the strip paints no platform
                tabs.TabPageColor = null;
                using (var shot = new System.Drawing.Bitmap(tabs.Width, tabs.Height))
                {
                    tabs.DrawToBitmap(shot, tabs.ClientRectangle);
                    // With both colours null, the pixel near the bottom-left corner must still be
                    // the control's background, so nothing was painted along the strip's edge.
                    Assert.Equal(tabs.BackColor.ToArgb(), shot.GetPixel(1, tabs.Height - 1).ToArgb());
                }
            }
        }

        [Fact]
        public void ManualAddressAndProjectFolderGoToTheSystemOpener()
        {
            string log = Path.Combine(Path.GetTempPath(), "devx85-" + Guid.NewGuid().ToString("N"));
            // This script appends its first argument as a line to log. BROWSER points at the
            // script, and the test relies on the system opener launching it.
            File.WriteAllText(log + ".sh", "#!/bin/sh\necho \"$1\" >> " + log + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + log + ".sh").WaitForExit();
            Environment.SetEnvironmentVariable("BROWSER", log + ".sh");
            using (MainForm f = Ide.Open(out string project))
            try
            {
                AsmEditor ed = (AsmEditor)Ide.Call(f, "doEdit", Path.Combine(Globals.project.SourcePath, "main.asm"));
                // Leaves unsaved text in the editor before the manual is opened.
                ed.fctb.Text = "; rozepsáno\n";
                Ide.Field<ToolStripMenuItem>(f, "macroAssemblerToolStripMenuItem").PerformClick();   // F3
                TreeView tree = Ide.Field<TreeView>(f, "projectExplorer");
                tree.SelectedNode = tree.Nodes[0];
                // Double-clicking the project's root node sends the project folder to the opener.
                Ide.Call(f, "projectExplorer_MouseDoubleClick", tree, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                // Waits up to 20 s until both opener calls have been written as two log lines.
                Ide.Until(() => File.Exists(log) && File.ReadAllLines(log).Length == 2);
                // One logged line must be the assembler manual's address and the other the project
                // folder.
                Assert.Contains("http://john.ccac.rwth-aachen.de:8000/as/as_EN.html", File.ReadAllLines(log));
                Assert.Contains(Globals.project.ProjectPath, File.ReadAllLines(log));
                // Opening the manual and the folder must neither save nor reload the edited
                // source.
                Assert.Equal("; rozepsáno\n", ed.fctb.Text);
                Assert.True(ed.Changed);
            }
            finally
            {
                // Clears BROWSER even on failure, so later tests use the normal opener.
                Environment.SetEnvironmentVariable("BROWSER", null);
            }
        }

        [Fact]
        public void ProjectSettingsSurviveSaveAndLoad()
        {
            using (MainForm f = Ide.Open(out string file))
            {
                Project85 p = Globals.project;
                // Output paths are derived from the project folder: bin/main.bin and tmp/main.map.
                Assert.Equal(Path.Combine(p.ProjectPath, "bin", "main.bin"), p.mainbinFile);
                Assert.Equal(Path.Combine(p.ProjectPath, "tmp", "main.map"), p.MapFilePath);
                p.RunConfig = Project85.runCfg.TAPELOAD;
                p.TapeNumber = 7;
                // The argument contains a space and a dollar sign, and it must come back from the
                // file unchanged.
                p.CmdLineArg = "-x $";
                p.Save();
                Project85 q = Project85.LoadFromFile(file);
                Assert.Equal(Project85.runCfg.TAPELOAD, q.RunConfig);
                Assert.Equal(7, q.TapeNumber);
                Assert.Equal("-x $", q.CmdLineArg);
                Assert.Equal("main.asm", q.MainASMFile);
                // The version was never set, so it keeps the template's PMD2A.
                Assert.Equal(Project85.pmdVer.PMD2A, q.PMDVersion);
            }
        }

        [Fact]
        public void RecentProjectsAreNewestFirstUniqueAndLimited()
        {
            // A unique key under HKCU\Software keeps this list apart from the IDE's own, and the
            // key is deleted at the end.
            string key = "DevX85Test" + Guid.NewGuid().ToString("N");
            MRUList mru = new MRUList(key, 3);
            // With a limit of 3, the list after a, b, c is c, b, a. Adding d gives d, c, b, and
            // adding B gives B, d, c. Removing c leaves B, d. Reading the list through a new
            // MRUList shows it was persisted.
            foreach (string n in new[] { "a", "b", "c", "d", "B" }) mru.AddFile("/tmp/" + n + ".x85");
            mru.RemoveFile("/tmp/c.x85");
            Assert.Equal(new[] { "/tmp/B.x85", "/tmp/d.x85" }, new MRUList(key, 3).FileInfos.Select(fi => fi.FullName));
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\" + key);
        }

        [Fact]
        public void FileTypesAreFoundByExtensionIgnoringCase()
        {
            // Lookup goes by extension regardless of case: .ASM and .inc open the assembler
            // editor, .Gfx the graphics editor, and .txt gets the text image.
            Assert.IsType<AsmEditor>(FileType.find("/x/MAIN.ASM").getFileEditor());
            Assert.IsType<AsmEditor>(FileType.find("a.inc").getFileEditor());
            Assert.IsType<GfxEditor>(FileType.find("s.Gfx").getFileEditor());
            Assert.Equal(Globals.IMAGE_TXTFILE, FileType.find("r.txt").getImageIndex());
            // Unknown extensions, and the project file itself, get no file type.
            Assert.Null(FileType.find("g.gox"));
            Assert.Null(FileType.find("Program.x85"));
        }

        [Fact]
        public void NewFileIsCreatedInSrcAndOpened()
        {
            using (MainForm f = Ide.Open(out string file))
            {
                ToolStripMenuItem add = Ide.Field<ToolStripMenuItem>(f, "addNewToolStripMenuItem");
                Ide.Answer<NewFileForm>(d => { d.textBox.Text = "data.txt"; d.DialogResult = DialogResult.OK; });
                // The first item in the drop-down creates the file. A name typed as data.txt is
                // expected to end up as src/data.asm and to open in an editor.
                add.DropDownItems[0].PerformClick();
                string created = Path.Combine(Globals.project.SourcePath, "data.asm");
                Assert.True(File.Exists(created));
                Assert.Contains(Application.OpenForms.OfType<AsmEditor>(), e => e.FileName == created);

                // The same name again is refused and the file keeps its contents.
                File.WriteAllText(created, "; data\n");
                bool refused = false;
                // The inner Answer is registered before DialogResult closes the name dialog, so it
                // catches the message box that appears next and dismisses it.
                Ide.Answer<NewFileForm>(d => { d.textBox.Text = "data"; Ide.Answer<Form>(box => { refused = true; box.DialogResult = DialogResult.OK; }); d.DialogResult = DialogResult.OK; });
                add.DropDownItems[0].PerformClick();
                Assert.True(refused);
                // Refusing the duplicate name must leave the existing file's contents untouched.
                Assert.Equal("; data\n", File.ReadAllText(created));
            }
        }

        [Fact]
        public void ChosenThemeIsKeptInTheSettings()
        {
            MainForm f = Ide.Start();
            ToolStripMenuItem options = Ide.Field<ToolStripMenuItem>(f, "optionsToolStripMenuItem");
            ToolStripItem dark = options.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Tmavý motiv");
            dark.PerformClick();
            Assert.IsType<DarkTheme>(Globals.currentTheme);
            f.Close();
            // Reload reads the persisted settings, proving the theme was written by the time the
            // form closed and not only held in memory.
            Settings.Default.Reload();
            Assert.Equal("Tmavý motiv", Settings.Default.DefaultTheme);
            // Resets the stored theme so other tests start with the default.
            Settings.Default.DefaultTheme = "";
            Settings.Default.Save();
        }

        [Fact]
        public void ClosingWithAnUnsavedEditorAsksAndCancelKeepsIt()
        {
            using (MainForm f = Ide.Open(out string file))
            {
                Ide.Call(f, "doEdit", Path.Combine(Globals.project.SourcePath, "main.asm"));
                AsmEditor ed = Application.OpenForms.OfType<AsmEditor>().Single();
                // Marking the editor changed makes closing the main form prompt about unsaved
                // work.
                ed.Changed = true;
                Ide.Answer<Form>(box => box.DialogResult = DialogResult.Cancel);
                f.Close();
                // Cancelling the prompt stops the close, so neither form is disposed.
                Assert.False(f.IsDisposed);
                Assert.False(ed.IsDisposed);
            }
        }

        [Fact]
        public void MissingProjectIsReportedAndDroppedFromTheList()
        {
            using (MainForm f = Ide.Start())
            {
                // Points to a project file inside a folder that does not exist.
                string gone = Path.Combine(Path.GetTempPath(), "devx85-" + Guid.NewGuid().ToString("N"), "Pryc.x85");
                Globals.mruList.AddFile(gone);
                bool reported = false;
                Ide.Answer<Form>(box => { reported = true; box.DialogResult = DialogResult.OK; });
                f.openProject(gone);
                Assert.True(reported);
                // After the missing project is reported, it must also be removed from the recent
                // list.
                Assert.DoesNotContain(gone, Globals.mruList.FileInfos.Select(fi => fi.FullName));
            }
        }

        [Fact]
        public void SaveAllWritesChangedEditorsAndTheProject()
        {
            using (MainForm f = Ide.Open(out string file))
            {
                AsmEditor ed = (AsmEditor)Ide.Call(f, "doEdit", Path.Combine(Globals.project.SourcePath, "main.asm"));
                ed.fctb.Text = "; nový text\n";
                Globals.project.TapeName = "ULOZENO";
                // Save all must write the edited source file and the changed project file, and
                // clear the editor's Changed flag.
                Ide.Field<ToolStripMenuItem>(f, "saveAllToolStripMenuItem").PerformClick();
                Assert.Equal("; nový text\n", File.ReadAllText(ed.FileName));
                Assert.False(ed.Changed);
                Assert.Equal("ULOZENO", Project85.LoadFromFile(file).TapeName);
            }
        }

        [Fact]
        public void ManualsOpenTheTablesAndHideOnClose()
        {
            using (MainForm f = Ide.Start())
            {
                Ide.Field<ToolStripMenuItem>(f, "instrukčníTabulkaToolStripMenuItem").PerformClick();
                i8080Form table = Ide.Field<i8080Form>(f, "form8080");
                Assert.True(table.Visible);
                DataGridView grid = Ide.Field<DataGridView>(table, "grid");
                // The table is laid out by opcode, with the high nibble as the row and the low
                // nibble as the column. HLT, 0x76, sits at row 7, column 6, and JMP, 0xC3, at row
                // 12, column 3.
                Assert.Equal("NOP", grid.Rows[0].Cells[0].Value);
                Assert.Equal("HLT", grid.Rows[7].Cells[6].Value);
                Assert.Equal("JMP nn", grid.Rows[12].Cells[3].Value);
                // Closing only hides the table, so the same instance can be shown again.
                table.Close();
                Assert.False(table.Visible);
                Assert.False(table.IsDisposed);
                Ide.Field<ToolStripMenuItem>(f, "aSCIITabulkaAKódyKlávesToolStripMenuItem").PerformClick();
                Assert.True(Ide.Field<ASCIIform>(f, "asciiform").Visible);
                // The About box is modal, so its answer is set up before the click that opens it.
                Ide.Answer<AboutForm>(about => about.DialogResult = DialogResult.OK);
                Ide.Field<ToolStripMenuItem>(f, "oProgramuToolStripMenuItem").PerformClick();
            }
        }
    }
}
