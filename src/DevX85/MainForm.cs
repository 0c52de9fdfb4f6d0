/*
 * Main window of an assembler development environment. It shows the open project as a file tree,
 * hosts editor forms as tabs inside one panel, and builds the project. A build assembles the main,
 * ROM, loader and logo sources, then packs the binaries into .pmd/.ptp tape images. From there it
 * can start an external emulator through a debugger object, or send the main binary over a serial
 * link. The debugger reports pauses, resumes and exit back through the IDbgEvent methods, which
 * highlight the matching source line using the map file loaded at launch. Most state is shared
 * through Globals (project, debugger, theme), so Compile must run before Run and Run before any
 * breakpoint or pause handling that needs mapFile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevX85.ColoredScrollbar;
using DevX85.Properties;
using DevX85.TabControl;
using dePMD85;
using FastColoredTextBoxNS;

namespace DevX85
{
  /// <summary>
  /// Acts as the debugger's event sink; its OnDebug callbacks may arrive on another thread, which
  /// is why each one re-invokes itself on the UI thread first.
  /// </summary>
  public class MainForm : BorderLessForm, IDbgEvent
  {
    /// <summary>
    /// Rebuilt on every updateProjektExplorer call; the double-click handler compares the selected
    /// node to these by reference, so they must be the instances currently in the tree. gitNode is
    /// only reassigned when the project uses Git.
    /// </summary>
    private TreeNode rootNode, srcNode, setNode, gitNode;
    /// <summary>
    /// Created once and reused by the Help menu items; setTheme restyles both forms even while they
    /// are hidden.
    /// </summary>
    private i8080Form form8080 = new i8080Form();
    private ASCIIform asciiform = new ASCIIform();
    /// <summary>
    /// Filled in Run from the project's map files and used to turn editor bookmarks into addresses
    /// and the paused PC back into a file and line; null until the first Run.
    /// </summary>
    private MapFile mapFile;
    /// <summary>
    /// Set true only by step-into, so OnDebugRun leaves the debug panel visible during a single
    /// step instead of hiding it.
    /// </summary>
    private bool stepDebugger;
    private Dictionary<string, Theme> themes = new Dictionary<string, Theme>();

    /// <summary>
    /// Registers the form in Globals, builds the New submenu, loads the recent-projects list and
    /// opens the start page before a theme is applied.
    /// </summary>
    public MainForm()
    {
      Globals.mainform = this;

      Application.EnableVisualStyles();
      InitializeComponent();
      projectExplorer.VScrollBar = projectVScrollBar;
      projectExplorer.HScrollBar = projectHScrollBar;
      // One menu entry per known file type; each keeps its FileType so the click handler and
      // setTheme can pick the right icon and editor. The dark image list is used here and setTheme
      // swaps icons later.
      foreach (FileType ft in FileType.fileTypes)
      {
        FileMenuItem mi = new FileMenuItem();
        mi.Text = ft.getFileDescriptor();
        mi.Image = explorerImageListDark.Images[ft.getImageIndex()];
        mi.Click += addItemMenuItem_Click;
        mi.ft = ft;
        mi.Height = 24;
        addNewToolStripMenuItem.DropDownItems.Add(mi);
        mi.Visible = true;
      }

      updateMRUList();
      showConfigurator();
      // Settings touched during setup are not counted as user changes, so FormClosed does not save
      // them unless something changes later.
      Globals.settingsChanged = false;
      // Reload re-reads the stored settings, so the theme chosen next comes from what was last
      // saved.
      Settings.Default.Reload();
      updateThemeMenu();
    }

    /// <summary>
    /// Asks for a name, creates an empty file of the chosen type in the project's source folder,
    /// refreshes the tree and opens the new file in an editor.
    /// </summary>
    private void addItemMenuItem_Click(object sender, EventArgs e)
    {
      if (sender is FileMenuItem)
      {
        FileType ft = ((FileMenuItem)sender).ft;
        NewFileForm newFileForm = new NewFileForm();
        // The dialog icon comes from whichever image list matches the current theme, using the
        // same index in both lists.
        if (Globals.currentTheme.DarkImages)
        {
          newFileForm.pictureBox.BackgroundImage = explorerImageListDark.Images[ft.getImageIndex()];
        }
        else
        {
          newFileForm.pictureBox.BackgroundImage = explorerImageListLight.Images[ft.getImageIndex()];
        }
        newFileForm.labelDesc.Text = ft.getFileDescriptor();
        newFileForm.textBox.Text = "new";
        if (newFileForm.ShowDialog() == DialogResult.OK)
        {
          // Any extension the user typed is stripped and the file type's extension is appended.
          // An existing file of the same name is refused so that its contents stay.
          string filename = Globals.project.SourcePath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(newFileForm.textBox.Text);
          // Example: typing "demo.txt" leaves "demo" after the strip, whose extension is empty, so
          // a dot and the type's extension are appended.
          if (Path.GetExtension(filename).CompareTo(ft.getFileExtension()) != 0) filename += "." + ft.getFileExtension();
          if (File.Exists(filename))
          {
            MessageBox.Show("Soubor s tímto názvem již existuje!");
            return;
          }
          // Dispose closes the stream File.Create leaves open, so the file is zero bytes and not
          // held open when doEdit loads it.
          File.Create(filename).Dispose();
          updateProjektExplorer();
          doEdit(filename);
        }
      }
    }

    /// <summary>
    /// Each theme is inserted at index 0, so the menu lists them in reverse order above the
    /// existing Options items; with themes A then B the menu shows B, A. The saved default theme is
    /// then applied.
    /// </summary>
    private void updateThemeMenu()
    {
      foreach (var theme in Theme.themes)
      {
        ToolStripItem ti = new ToolStripMenuItem(theme.Name);
        ti.Click += ChangeTheme;
        optionsToolStripMenuItem.DropDown.Items.Insert(0, ti);
      }
      setTheme(Settings.Default.DefaultTheme);
    }

    /// <summary>
    /// Picks the theme whose Name equals the given text; a name that matches none falls back to the
    /// first theme in the list.
    /// </summary>
    private void setTheme(string name)
    {
      foreach (var theme in Theme.themes)
      {
        if (name == theme.Name)
        {
          setTheme(theme);
          return;
        }
      }

      setTheme(Theme.themes[0]);

    }

    /// <summary>
    /// The sender's text is the theme name because updateThemeMenu builds the items from
    /// theme.Name; the flag makes FormClosed persist the choice.
    /// </summary>
    private void ChangeTheme(object sender, EventArgs e)
    {
      Globals.settingsChanged = true;
      string name = ((ToolStripMenuItem)sender).Text;
      setTheme(name);
      Settings.Default.DefaultTheme = name;
    }

    /// <summary>
    /// Closes every tab first so no editor from the previous project stays open. A missing file
    /// leaves Globals.project unchanged, drops the path from the recent list and shows the start
    /// page.
    /// </summary>
    public void openProject(string projectName)
    {
      CloseAllChildren();
      msgListBox.Items.Clear();
      msgListBox.Visible = false;
      if (File.Exists(projectName))
      {
        Globals.project = Project85.LoadFromFile(projectName);
        updateProjektExplorer();
        Globals.mruList.AddFile(projectName);
        updateMRUList();
        Text = "DevX85 - " + Globals.project.FileName;
      }
      else
      {
        MessageBox.Show(string.Format("Projekt {0} nelze najít!", Path.GetFileName(projectName)));
        Globals.mruList.RemoveFile(projectName);
        updateMRUList();
        showConfigurator();
      }
    }

    /// <summary>
    /// Rebuilds the whole tree each call. Without a project it hides the panel and disables the
    /// project-dependent menu items; otherwise the tree is root, optional Git node, settings node
    /// and a src folder with the files whose type FileType recognises.
    /// </summary>
    private void updateProjektExplorer()
    {
      projectExplorer.Nodes.Clear();

      if (Globals.project == null)
      {
        panelProject.Visible = false;
        sestavitToolStripMenuItem.Enabled = false;
        saveAllToolStripMenuItem.Enabled = false;
        addNewToolStripMenuItem.Enabled = false;
        newProjectToolStripMenuItem.Enabled = false;
        setupToolStripMenuItem.Enabled = false;
      }
      else
      {
        panelProject.Visible = true;
        projectExplorer.Visible = true;
        sestavitToolStripMenuItem.Enabled = true;
        saveAllToolStripMenuItem.Enabled = true;
        addNewToolStripMenuItem.Enabled = true;
        newProjectToolStripMenuItem.Enabled = true;
        setupToolStripMenuItem.Enabled = true;
        rootNode = new TreeNode(Globals.project.FileName);
        // Git init is offered only while the project does not yet use Git.
        gitInitToolStripMenuItem.Enabled = !Globals.project.Gitted;

        if (Globals.project.Gitted)
        {
          gitNode = new TreeNode("Git");
          gitNode.ImageIndex = Globals.IMAGE_GIT;
          gitNode.StateImageIndex = Globals.IMAGE_GIT;
          gitNode.SelectedImageIndex = Globals.IMAGE_GIT;

          rootNode.Nodes.Add(gitNode);

        }

        setNode = new TreeNode("Nastavení");
        setNode.ImageIndex = Globals.IMAGE_SETUP;
        setNode.StateImageIndex = Globals.IMAGE_SETUP;
        setNode.SelectedImageIndex = Globals.IMAGE_SETUP;
        rootNode.Nodes.Add(setNode);

        srcNode = new TreeNode("src");
        srcNode.ImageIndex = Globals.IMAGE_FOLDER;
        srcNode.StateImageIndex = Globals.IMAGE_FOLDER;
        srcNode.SelectedImageIndex = Globals.IMAGE_FOLDER;
        rootNode.Nodes.Add(srcNode);

        // EnumerateFiles with no search option lists only the top level of the source folder;
        // files of unknown type are left out of the tree.
        foreach (string filename in Directory.EnumerateFiles(Globals.project.SourcePath))
        {
          TreeNode tn = new TreeNode(Path.GetFileName(filename));
          FileType ft = FileType.find(filename);
          if (ft != null)
          {
            tn.ImageIndex = ft.getImageIndex();
            tn.SelectedImageIndex = ft.getImageIndex();
            tn.StateImageIndex = ft.getImageIndex();
            srcNode.Nodes.Add(tn);
          }
        }
        projectExplorer.Nodes.Add(rootNode);
        // The root stays expanded because the BeforeCollapse handler refuses to collapse it.
        rootNode.ExpandAll();
      }
      // Sort orders sibling nodes by their text, so the fixed nodes and the file names end up
      // alphabetical.
      projectExplorer.Sort();
    }

    /// <summary>
    /// Removes pages from the last index down, so each removal leaves the indexes still to be
    /// visited unchanged.
    /// </summary>
    private void CloseAllChildren()
    {
      for (int i = coloredTabControl.PageCount - 1; i >= 0; i--)
      {
        coloredTabControl.RemovePage(i);
      }
    }

    /// <summary>
    /// Rebuilds the recent-projects submenu; each item's Tag holds its FileInfo for the click
    /// handler, and the colour follows the current theme because setTheme also calls this.
    /// </summary>
    private void updateMRUList()
    {
      openLastToolStripMenuItem.DropDownItems.Clear();
      foreach (FileInfo fi in Globals.mruList.FileInfos)
      {
        ToolStripMenuItem tsmi = new ToolStripMenuItem(fi.FullName);
        tsmi.ForeColor = Globals.currentTheme.ControlTextColor;
        tsmi.Click += openmruToolStripMenuItem_Click;
        tsmi.Tag = fi;
        openLastToolStripMenuItem.DropDownItems.Add(tsmi);
      }
    }

    private void openmruToolStripMenuItem_Click(object sender, EventArgs e)
    {
      FileInfo fi = (FileInfo)((ToolStripMenuItem)sender).Tag;
      if (fi != null)
      {
        openProject(fi.FullName);
      }
    }

    /// <summary>
    /// Stores the theme globally and pushes it to the helper forms, CPU panel, menus, window
    /// buttons, explorer, message list, tab strip and every open editor. It ends by rebuilding the
    /// recent list and the tree, so those freshly created items pick up the new colours and image
    /// list.
    /// </summary>
    public void setTheme(Theme theme)
    {
      Globals.currentTheme = theme;
      form8080.setTheme(theme);
      asciiform.setTheme(theme);

      cpuPanel.setTheme(theme);

      BackColor = theme.ActiveFormColor;
      ForeColor = theme.ControlTextColor;
      // The theme is passed as the renderer's colour table; the global renderer covers drop-downs
      // and the strip's own renderer covers the menu bar.
      ToolStripManager.Renderer = new ToolStripProfessionalRenderer(theme);
      menuStrip.Renderer = new ToolStripProfessionalRenderer(theme);
      menuStrip.ForeColor = theme.ControlTextColor;
      openLastToolStripMenuItem.ForeColor = theme.ControlTextColor;
      foreach (ToolStripMenuItem tsmi in menuStrip.Items)
      {
        tsmi.ForeColor = theme.ControlTextColor;
        foreach (ToolStripItem ti in tsmi.DropDownItems)
        {
          ti.ForeColor = theme.ControlTextColor;
        }
      }
      // Every item in this submenu was added by the constructor as a FileMenuItem, so the cast
      // holds and its FileType picks the icon for the new theme.
      foreach (ToolStripMenuItem tsmi in addNewToolStripMenuItem.DropDownItems)
      {
        FileMenuItem tsmiset = (FileMenuItem)tsmi;
        if (theme.DarkImages)
        {
          tsmi.Image = explorerImageListDark.Images[tsmiset.ft.getImageIndex()];
        }
        else
        {
          tsmi.Image = explorerImageListLight.Images[tsmiset.ft.getImageIndex()];
        }
        tsmi.ForeColor = theme.ControlTextColor;
        foreach (ToolStripItem ti in tsmi.DropDownItems)
        {
          ti.ForeColor = theme.ControlTextColor;
        }
      }
      Button[] buttons = new Button[] { buttonMax, buttonMin, buttonClose };
      foreach (Button b in buttons)
      {
        b.BackColor = theme.ActiveFormColor;
        b.ForeColor = theme.DisabledTextColor;
      }

      // Both explorer image lists hold their icons in the same key order, so node ImageIndex
      // values stay valid after the swap.
      projectExplorer.ImageList = theme.DarkImages ? explorerImageListDark : explorerImageListLight;
      projectExplorer.BackColor = theme.BackColor;
      projectExplorer.ForeColor = theme.ControlTextColor;
      projectVScrollBar.BackColor = theme.ScrollBarBackColor;
      projectVScrollBar.ForeColor = theme.ScrollBarThumbColor;
      projectVScrollBar.ActiveColor = theme.ScrollBarHoverColor;
      projectHScrollBar.BackColor = theme.ScrollBarBackColor;
      projectHScrollBar.ForeColor = theme.ScrollBarThumbColor;
      projectHScrollBar.ActiveColor = theme.ScrollBarHoverColor;
      msgListBox.BackColor = theme.BackColor;
      msgListBox.ForeColor = theme.ControlTextColor;
      debugPanel.BackColor = theme.BackColor;

      coloredTabControl.ActiveColor = theme.ActiveBookmarkColor;
      coloredTabControl.TabPageColor = theme.BookmarkColor;
      coloredTabControl.BackColor = theme.ControlColor;

      // Each tab's data object is the form hosted for it; pages without data are skipped.
      for (int i = 0; i < coloredTabControl.PageCount; i++)
      {
        FormEditor fe = (FormEditor)coloredTabControl.GetData(i);
        if (fe != null)
        {
          fe.setTheme(theme);
        }
      }

      updateMRUList();
      updateProjektExplorer();

      labelExplorer.BackColor = theme.BackColor;
      panel1.BackColor = theme.ControlColor;
    }

    /// <summary>
    /// Hides the explorer, messages and debug panel and opens the start page as a tab.
    /// </summary>
    private void showConfigurator()
    {
      projectExplorer.Visible = false;
      msgListBox.Visible = false;
      debugPanel.Visible = false;
      addForm(new Configurator(), "Úvodní stránka");
    }

    /// <summary>
    /// Embeds a Form as a child control: TopLevel must be false before it can be added to the
    /// panel's Controls. All other hosted forms are hidden so only the new one shows, and the form
    /// becomes the tab's data object, which is what doEdit, SaveAll and updateText look up later.
    /// </summary>
    private void addForm(Form f, string t)
    {
      f.FormBorderStyle = FormBorderStyle.None;
      f.TopLevel = false;
      f.AutoScroll = true;
      f.Dock = DockStyle.Fill;
      foreach (Control ctr in mainPanel.Controls)
      {
        ctr.Hide();
      }
      mainPanel.Controls.Add(f);
      f.Show();
      coloredTabControl.AddPage(t, f);
    }

    private void closeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void darkThemeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      setTheme(new DarkTheme());
    }

    private void lightThemeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      setTheme(new Theme());
    }

    /// <summary>
    /// Saves everything, drops the current project so the tree disables project menus, and returns
    /// to the start page.
    /// </summary>
    private void newProjectToolStripMenuItem_Click(object sender, EventArgs e)
    {
      SaveAll();
      Globals.project = null;
      updateProjektExplorer();
      showConfigurator();
    }

    /// <summary>
    /// Does nothing without a project; otherwise it saves the project file and then only the
    /// editors that report unsaved changes.
    /// </summary>
    private void SaveAll()
    {
      if (Globals.project == null) return;
      Globals.project.Save();
      for (int i = 0; i < coloredTabControl.PageCount; i++)
      {
        FormEditor fe = (FormEditor)coloredTabControl.GetData(i);
        if (fe != null && fe.Changed)
        {
          fe.SaveData();
        }
      }
    }

    /// <summary>
    /// Retitles the first tab whose data is the given object, compared by reference; if no tab
    /// holds it, nothing changes. Public so hosted forms can call it.
    /// </summary>
    public void updateText(object data, string text)
    {
      for (int i = 0; i < coloredTabControl.PageCount; i++)
      {
        if (coloredTabControl.GetData(i) == data)
        {
          coloredTabControl.SetText(i, text);
          return;
        }
      }
    }

    /// <summary>
    /// Asks the hosted form to close; if its own closing logic cancels, the form is not disposed
    /// and the tab stays open. A tab with no data closes without asking.
    /// </summary>
    private void coloredTabControl_BookmarkClosing(object sender, int index, object data, ref bool cancel)
    {
      if (data == null) return;
      Form f = (Form)data;
      f.Close();
      cancel = !f.IsDisposed;
    }


    /// <summary>
    /// Keeps the project root from collapsing so the whole tree stays visible.
    /// </summary>
    private void projectExplorer_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
    {
      e.Cancel = e.Node == rootNode;
    }

    /// <summary>
    /// Opens whatever the double-clicked node stands for. A file under src becomes ProjectPath,
    /// "src" and the name, e.g. "main.asm" gives "&lt;ProjectPath&gt;/src/main.asm". The settings
    /// and Git nodes open pseudo-files by fixed name, and the root opens the project folder in the
    /// system shell.
    /// </summary>
    private void projectExplorer_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      if (projectExplorer.SelectedNode == null) return;
      string filename = projectExplorer.SelectedNode.Text;
      if (projectExplorer.SelectedNode.Parent == srcNode)
      {
        filename = Globals.project.ProjectPath + Path.DirectorySeparatorChar + "src" + Path.DirectorySeparatorChar + filename;
        doEdit(filename);
      }
      if (projectExplorer.SelectedNode == setNode)
      {
        doEdit("Nastavení projektu");
      }
      if (projectExplorer.SelectedNode == gitNode)
      {
        doEdit("GIT");
      }
      if (projectExplorer.SelectedNode == rootNode && Globals.project != null)
      {
        openShell(Globals.project.ProjectPath);
      }
    }

    /// <summary>
    /// Hands a folder or an address to the system's opener. Mono on Linux throws instead of passing
    /// it on, so there it goes to xdg-open.
    /// </summary>
    private static void openShell(string target)
    {
      try
      {
        Process.Start(target);
      }
      catch (Win32Exception)
      {
        Process.Start("xdg-open", "\"" + target + "\"");
      }
    }

    /// <summary>
    /// Returns the editor for a file, reusing an open tab when its FileName matches ignoring case,
    /// so "C:\P\src\Main.ASM" and "c:\p\src\main.asm" share one tab. Two fixed names open the
    /// project settings and Git forms; anything else gets the editor of its file type. An unknown
    /// type returns null, which callers check.
    /// </summary>
    private FormEditor doEdit(string filename)
    {
      for (int i = 0; i < coloredTabControl.PageCount; i++)
      {
        if (coloredTabControl.GetData(i) is FormEditor)
        {
          FormEditor fe = (FormEditor)coloredTabControl.GetData(i);
          if (string.Equals(filename, fe.FileName, StringComparison.CurrentCultureIgnoreCase))
          {
            coloredTabControl.SetSelectedPage(i);
            return fe;
          }
        }
      }

      // inicializace
      if (filename == "Nastavení projektu")
      {
        FormEditor fe = new SetupForm();
        fe.FileName = filename;
        addForm(fe, fe.Text);
        return fe;
      }

      if (filename == "GIT")
      {
        FormEditor fe = new GitForm();
        fe.FileName = filename;
        addForm(fe, fe.Text);
        return fe;
      }

      FileType ft = FileType.find(filename);
      if (ft != null)
      {
        FormEditor fe = ft.getFileEditor();
        fe.FileName = filename;
        addForm(fe, fe.Text);
        return fe;
      }

      return null;
    }

    /// <summary>
    /// Shows only the form of the newly selected tab and gives it focus; the tab's data is expected
    /// to be a FormEditor.
    /// </summary>
    private void coloredTabControl_BookmarkActivating(object sender, int aindex, object adata, int oldindex)
    {
      foreach (Control ctr in mainPanel.Controls)
      {
        ctr.Hide();
      }
      if (adata != null)
      {
        FormEditor f = (FormEditor)adata;
        f.Show();
        f.Focus();
      }
    }

    /// <summary>
    /// Stops a running debug session before the editors close, clearing its subscriber first and
    /// then the global reference.
    /// </summary>
    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (Globals.debugger != null)
      {
        Globals.debugger.subscriber = null;
        Globals.debugger.stop();
        Globals.debugger = null;
      }

      // Tries to close every editor; one that refuses stays undisposed and cancels the application
      // close, while the others have already closed. For example, with three editors where only
      // the second refuses, the first and third are closed and the window stays open.
      e.Cancel = false;
      for (int i = 0; i < coloredTabControl.PageCount; i++)
      {
        if (coloredTabControl.GetData(i) is FormEditor)
        {
          FormEditor fe = (FormEditor)coloredTabControl.GetData(i);
          fe.Close();
          e.Cancel |= !fe.IsDisposed;
        }
      }
    }

    private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Settings are written only when the theme or font changed during this run.
      if (Globals.settingsChanged) Settings.Default.Save();
    }

    /// <summary>
    /// Stores the chosen monospaced font in the settings and applies a copy of it at once to every
    /// assembler editor currently hosted in the main panel.
    /// </summary>
    private void písmoToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (fontDialog.ShowDialog() == DialogResult.OK)
      {
        Settings.Default.FontName = fontDialog.Font.Name;
        Settings.Default.FontSize = fontDialog.Font.Size;
        Globals.settingsChanged = true;
        // aktualizace fontu ve vsech asm editorech
        foreach (Control c in mainPanel.Controls)
        {
          if (c is AsmEditor)
          {
            ((AsmEditor)c).fctb.Font = new Font(fontDialog.Font, fontDialog.Font.Style);
          }
        }
      }
    }

    /// <summary>
    /// Opens a .x85 or .p85 project picked in the dialog, closing all tabs first.
    /// </summary>
    private void openToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (openFileDialog.ShowDialog() == DialogResult.OK)
      {
        CloseAllChildren();
        openProject(openFileDialog.FileName);
      }
    }

    private void setupToolStripMenuItem_Click(object sender, EventArgs e)
    {
      doEdit("Nastavení projektu");
    }


    /// <summary>
    /// Builds the project into the bin folder: main source, extension ROM, optional .inc dump of
    /// the main binary, loader, logo, then the tape images. It returns false only when there is no
    /// project or the main or ROM assembly fails. Loader and logo messages are listed but do not
    /// stop the build.
    /// </summary>
    private bool Compile()
    {
      Project85 p = Globals.project;
      if (p == null) return false;
      string mainasm = Path.Combine(p.SourcePath, p.MainASMFile);
      string exromsrc = Path.Combine(p.SourcePath, p.ExRom);
      string tmppath = Path.Combine(p.ProjectPath, "tmp");
      string outpath = Path.Combine(p.ProjectPath, "bin");
      string mainbin = Path.Combine(p.ProjectPath, "bin", Path.ChangeExtension(p.MainASMFile, ".bin"));
      string rombin = Path.Combine(p.ProjectPath, "bin", Path.ChangeExtension(p.ExRom, ".bin"));
      string loadbin = Path.Combine(p.ProjectPath, "bin", Path.ChangeExtension(p.LoaderASMFile, ".bin"));
      string logobin = Path.Combine(p.ProjectPath, "bin", Path.ChangeExtension(p.LogoFile, ".bin"));
      string mainpmd = Path.Combine(p.ProjectPath, "bin", Path.ChangeExtension(p.FileName, ".pmd"));
      string mainptp = Path.ChangeExtension(mainpmd, ".ptp");

      msgListBox.Items.Clear();

      // Each stage runs only when Extensions.isValid accepts the configured file name.
      if (Extensions.isValid(Globals.project.MainASMFile))
      {
        ASCompiler c = new ASCompiler();
        bool res = c.Compile(mainasm, outpath, tmppath, "");
        // Every message is listed, but only the first error opens its file at the failing line.
        bool first = false;
        foreach (CompilerMessage ce in c.ErrorList)
        {
          msgListBox.Items.Add(ce);
          if (ce.isError && !first)
          {
            first = true;
            openCELine(ce); // jenom z první chyby!
          }
        }
        if (res)
        {
          msgListBox.Items.Add("Překlad úspěšně dokončen!");
          if (File.Exists(Globals.project.mainbinFile))
          {
            FileInfo fi = new FileInfo(Globals.project.mainbinFile);
            // Example: a 1234-byte binary is shown as "Velikost: 1234 B / 0x04D2 B".
            msgListBox.Items.Add(String.Format("Velikost: {0} B / 0x{0:X4} B", fi.Length));
          }
        }
        else
        {
          msgListBox.Items.Add(p.MainASMFile + " nelze přeložit!");
          return false;
        }
      }

      if (Extensions.isValid(Globals.project.ExRom))
      {
        ASCompiler c = new ASCompiler();
        bool res = c.Compile(exromsrc, outpath, tmppath, "");
        bool first = false;
        foreach (CompilerMessage ce in c.ErrorList)
        {
          msgListBox.Items.Add(ce);
          if (ce.isError && !first)
          {
            first = true;
            openCELine(ce); // jenom z první chyby!
          }
        }
        if (res)
        {
          msgListBox.Items.Add("Překlad úspěšně dokončen!");
          if (File.Exists(rombin))
          {
            var fi = new FileInfo(rombin);
            msgListBox.Items.Add(String.Format("ROM velikost: {0} B / 0x{0:X4} B", fi.Length));
          }
        }
        else
        {
          msgListBox.Items.Add(p.ExRom + " nelze přeložit!");
          return false;
        }
      }

      // Writes the main binary as text bytes, 16 per line. seperator stays true, so every line
      // begins with seven spaces. A full line ends with a comma after its sixteenth value, and the
      // file's last value gets no comma unless it completes a line. For example, 17 bytes give one
      // line of 16 values, each followed by a comma, then a line with the single last value.
      if (Globals.project.CreateMainInc)
      {
        string incName = Path.ChangeExtension(mainbin, ".inc");
        StringBuilder csb = new StringBuilder();
        using (var binreader = new BinaryReader(File.Open(mainbin, FileMode.Open)))
        {
          int i = 0;
          int j = 0;
          int l = (int)binreader.BaseStream.Length;
          bool seperator = true;
          while (i < l)
          {
            if (j == 0) csb.Append(seperator ? "       " : "     .db ");
            byte b = binreader.ReadByte();
            csb.AppendFormat("0x{0:X2}", b);
            if ((j < 15) && (i != l - 1)) csb.Append(",");
            j++;
            if (j > 15)
            {
              j = 0;
              if (seperator) csb.Append(",");
              csb.Append("\n");
            }
            i++;
          }
          File.WriteAllText(incName, csb.ToString());
        }
      }


      // The loader is assembled with the main binary's size defined, e.g. a 4096-byte main passes
      // " -D _MAINSIZE=4096". The result flag is not checked; only the messages are listed.
      if (Extensions.isValid(p.LoaderASMFile))
      {
        ASCompiler c = new ASCompiler();
        string asmfile = Path.Combine(p.SourcePath, p.LoaderASMFile);
        c.Compile(asmfile, outpath, tmppath, " -D _MAINSIZE=" + new FileInfo(mainbin).Length.ToString());
        foreach (CompilerMessage ce in c.ErrorList)
        {
          msgListBox.Items.Add(ce);
        }
      }

      if (Extensions.isValid(p.LogoFile))
      {
        ASCompiler c = new ASCompiler();
        string asmfile = Path.Combine(p.SourcePath, p.LogoFile);
        c.Compile(asmfile, outpath, tmppath, "");
        foreach (CompilerMessage ce in c.ErrorList)
        {
          msgListBox.Items.Add(ce);
        }
      }

      // FileInfo objects exist only for outputs actually on disk; both tape images need the main
      // binary.
      FileInfo mainfile = null;
      FileInfo loadfile = null;
      FileInfo logofile = null;
      if (File.Exists(mainbin)) mainfile = new FileInfo(mainbin);
      if (File.Exists(loadbin)) loadfile = new FileInfo(loadbin);
      if (File.Exists(logobin)) logofile = new FileInfo(logobin);


      // Without a loader the image holds one header with 0 and the main length masked to 16 bits,
      // the main data, then a CRC. With a loader, its length is masked to 15 bits and the header
      // gets 32768 minus that length, so the two values sum to 32768; e.g. 300 bytes gives 32468.
      // The loader data and CRC follow, then the logo with no CRC of its own, then the main data
      // and a CRC.
      if (Extensions.isValid(Globals.project.TapeName) && Globals.project.CreatePmd && mainfile != null)
      {
        PMDFile pmdfile = new PMDFile(mainpmd);

        if (loadfile == null)
        {
          pmdfile.writeHeader(Globals.project.TapeNumber, '?', 0, (int)mainfile.Length & 0xffff, Globals.project.TapeName);
          pmdfile.writeFile(mainbin);
          pmdfile.writeCRC();
        }
        else
        {
          // Masking keeps the loader length below 32768; a 40000-byte loader would be taken as
          // 7232.
          int loadlen = (int)loadfile.Length & 0x7fff;
          pmdfile.writeHeader(Globals.project.TapeNumber, '?', 32768 - loadlen, loadlen, Globals.project.TapeName);
          pmdfile.writeFile(loadbin);
          pmdfile.writeCRC();

          if (logofile != null) pmdfile.writeFile(logobin);

          pmdfile.writeFile(mainbin);
          pmdfile.writeCRC();
        }
        pmdfile.close();
      }

      // Same layout as the .pmd image, but each block is ended with closeRecord, and the logo gets
      // a record of its own.
      if (Extensions.isValid(Globals.project.TapeName) && Globals.project.CreateTape && mainfile != null)
      {

        PTPFile ptpfile = new PTPFile(mainptp);

        if (loadfile == null)
        {
          ptpfile.writeHeader(Globals.project.TapeNumber, '?', 0, (int)mainfile.Length & 0xffff, Globals.project.TapeName);
          ptpfile.writeFile(mainbin);
          ptpfile.writeCRC();
          ptpfile.closeRecord();
        }
        else
        {
          int loadlen = (int)loadfile.Length & 0x7fff;
          ptpfile.writeHeader(Globals.project.TapeNumber, '?', 32768 - loadlen, loadlen, Globals.project.TapeName);
          ptpfile.writeFile(loadbin);
          ptpfile.writeCRC();
          ptpfile.closeRecord();

          if (logofile != null)
          {
            ptpfile.writeFile(logobin);
            ptpfile.closeRecord();
          }

          ptpfile.writeFile(mainbin);
          ptpfile.writeCRC();
          ptpfile.closeRecord();
        }

        ptpfile.close();
      }

      // Selecting the last message scrolls it into view, and clearing the selection afterwards
      // leaves no row highlighted.
      msgListBox.SelectedIndex = msgListBox.Items.Count - 1;
      msgListBox.SelectedIndex = -1;
      // The tree is rebuilt so it matches the files now on disk.
      updateProjektExplorer();

      return true;

    }

    /// <summary>
    /// Owner-draws the message list: compiler messages are red when they are errors and otherwise
    /// use the theme's label colour, and plain strings use the item foreground. The two brushes
    /// created here are disposed each call; the shared Brushes.Red is not.
    /// </summary>
    private void msgListBox_DrawItem(object sender, DrawItemEventArgs e)
    {
      e.DrawBackground();
      Brush brush = new SolidBrush(e.ForeColor);
      Brush labelBrush = new SolidBrush(Globals.currentTheme.AsmLabelColor);
      if (e.Index >= 0 && e.Index < msgListBox.Items.Count)
      {
        object item = msgListBox.Items[e.Index];
        if (item is CompilerMessage)
        {
          CompilerMessage ce = (CompilerMessage)item;
          e.Graphics.DrawString(ce.ToString(), e.Font, ce.isError ? Brushes.Red : labelBrush, e.Bounds);
        }
        else
        {
          e.Graphics.DrawString(item.ToString(), e.Font, brush, e.Bounds);
        }
      }
      brush.Dispose();
      labelBrush.Dispose();
    }

    private void updateBreakpoints()
    {

      if (mapFile != null && Globals.debugger != null)
      {
        Globals.debugger.clearBreakPoints();
        for (int i = 0; i < coloredTabControl.PageCount; i++)
        {
          if (coloredTabControl.GetData(i) is AsmEditor)
          {
            AsmEditor ae = (AsmEditor)coloredTabControl.GetData(i);
            foreach (Bookmark bm in ae.fctb.Bookmarks)
            {
              int adr = mapFile.getAddress(bm.Name, bm.LineIndex + 1);
              if (adr != -1)
              {
                Globals.debugger.breakPoints[adr] = true;
              }
            }
          }
        }
        // The CPU panel's breakpoints are ORed in once, with or without an assembler tab open.
        for (int j = 0; j < cpuPanel.breakPoints.Length; j++)
        {
          Globals.debugger.breakPoints[j] |= cpuPanel.breakPoints[j];
        }
      }

      if (cpuPanel.heWriteBP.Enabled)
      {
        Globals.debugger.writeBreakPoint = cpuPanel.intFromHex(cpuPanel.heWriteBP.Text);
      }
      else
      {
        Globals.debugger.writeBreakPoint = -1;
      }
    }

    /// <summary>
    /// Applies breakpoint changes during a live session: rebuilds the table and then has the
    /// debugger send it again.
    /// </summary>
    public void ResendBreakPoints()
    {
      if (Globals.debugger != null && Globals.debugger.Active)
      {
        updateBreakpoints();
        Globals.debugger.ResendBP();
      }
    }

    /// <summary>
    /// Starts the emulator on the last build. It loads the main and monitor map files, then
    /// assembles a command line: machine switch, colour mode, option flags, a load switch for the
    /// run configuration, and the project's own arguments.
    /// </summary>
    private void Run()
    {

      mapFile = new MapFile();
      if (Globals.project.MainASMFile != null && Globals.project.MainASMFile.Length > 0)
      {
        mapFile.open(Globals.project.MapFilePath);
      }
      if (Globals.project.Monitor != null && Globals.project.Monitor.Length > 0)
      {
        mapFile.open(Globals.project.MonitorMapFilePath);
      }

      // ChangeExtension adds the dot itself, so "bin" gives ".bin".
      string mainbin = Path.Combine(Globals.project.ProjectPath, Globals.project.OutputPath, Path.ChangeExtension(Globals.project.MainASMFile, "bin"));
      string rombin = Path.Combine(Globals.project.ProjectPath, Globals.project.OutputPath, Path.ChangeExtension(Globals.project.ExRom, "bin"));
      string mainpmd = Path.Combine(Globals.project.ProjectPath, Globals.project.OutputPath, Path.ChangeExtension(Globals.project.FileName, "pmd"));
      string mainptp = Path.Combine(Globals.project.ProjectPath, Globals.project.OutputPath, Path.ChangeExtension(Globals.project.FileName, "ptp"));
      bool x85 = Globals.project.PMDVersion == Project85.pmdVer.X85;
      StringBuilder args = new StringBuilder();

      // The X85 version adds no switch here; it only selects the emulator executable below.
      switch (Globals.project.PMDVersion)
      {
        case Project85.pmdVer.PMD1: args.Append("-pmd1 "); break;
        case Project85.pmdVer.PMD2: args.Append("-pmd2 "); break;
        case Project85.pmdVer.PMD2A: args.Append("-pmd2A "); break;
        case Project85.pmdVer.PMD3: args.Append("-pmd3 "); break;
      }

      switch (Globals.project.Colormode)
      {
        case Project85.colorMode.colorBlink: args.Append("-blink "); break;
        case Project85.colorMode.colorGrayscale: args.Append("-gray "); break;
        case Project85.colorMode.colorColored: args.Append("-color "); break;
        case Project85.colorMode.colorColorace: args.Append("-colorace "); break;
      }
      if (Globals.project.Boost) args.Append("-boost ");
      if (Globals.project.Mouse) args.Append("-mouse ");
      if (Globals.project.MIF85) args.Append("-mif85 ");
      if (Globals.project.PMD32) args.Append("-pmd32 ");
      if (Globals.project.Joystick == Project85.joystickMode.gpioA) args.Append("-joyA ");
      if (Globals.project.Joystick == Project85.joystickMode.gpioB) args.Append("-joyB ");

      // ROM insertion applies only when the ROM binary exists; otherwise the switch below has no
      // case for it and no load switch is added.
      if (File.Exists(rombin) && Globals.project.RunConfig == Project85.runCfg.ROMINSERT)
      {
        args.Append(" -rom: ");
        args.Append("\"" + rombin + "\"");
      }
      else
      {
        // Example: a PMD2A project in colour mode with a mouse and the normal run configuration
        // yields "-pmd2A -color -mouse -memory: "<main.bin path>"" followed by a space and the
        // project's extra arguments.
        switch (Globals.project.RunConfig)
        {
          case Project85.runCfg.NORMAL:
          case Project85.runCfg.AUTORUN:
            args.Append("-memory: ");
            args.Append("\"" + mainbin + "\"");
            if (Globals.project.RunConfig == Project85.runCfg.AUTORUN)
            {
              args.Append(" -rom: *AUTORUN ");
            }
            break;
          case Project85.runCfg.TAPEINSERT:
          case Project85.runCfg.TAPELOAD:
            // The .ptp image is preferred over the .pmd one; with neither created, a message is
            // listed and no load switch is added.
            if (Globals.project.CreateTape && File.Exists(mainptp))
            {
              args.Append("-mgf: ");
              args.Append("\"" + mainptp + "\"");
            }
            else if (Globals.project.CreatePmd && File.Exists(mainpmd))
            {
              args.Append("-mgf: ");
              args.Append("\"" + mainpmd + "\"");
            }
            else
            {
              msgListBox.Items.Add(new CompilerMessage("Pro vložení pásky je nutné nastavit vytvoření .pmd nebo .ptp souboru!", false));
              break;
            }
            if (Globals.project.RunConfig == Project85.runCfg.TAPELOAD)
            {
              args.Append(" -rom: *AUTOLOAD ");
            }
            break;
        }
      }

      args.Append(" ");
      args.Append(Globals.project.CmdLineArg);
      // Every "$" anywhere in the finished line becomes the project path, e.g. "$\data" turns into
      // "<ProjectPath>\data".
      args.Replace("$", Globals.project.ProjectPath);
      // The debugger reports back to this form; the executable name depends on whether the project
      // targets X85.
      dePMD85.Debugger deb = new dePMD85.Debugger(this, Path.Combine(Globals.getToolsDir(),x85 ? "eX85.exe" : "ePMD85.exe"));
      Globals.debugger = deb;
      cpuPanel.debugger = deb;
      // Editors are made read-only with the caret hidden for the whole session, and OnDebugExit
      // reverses this. A missing emulator goes through the same exit path, so the editors are
      // restored.
      try
      {
        for (int i = 0; i < coloredTabControl.PageCount; i++)
        {
          if (coloredTabControl.GetData(i) is AsmEditor)
          {
            AsmEditor ae = (AsmEditor)coloredTabControl.GetData(i);
            ae.fctb.ReadOnly = true;
            ae.fctb.CaretVisible = false;
          }
        }
        updateBreakpoints();
        deb.start(args.ToString());
      }
      catch (NoEPMDException)
      {
        MessageBox.Show("Nelze najít ePMD85.exe!", "Chyba");
        OnDebugExit();
      }
    }

    /// <summary>
    /// Shared by the Přeložit and Přeložit a spustit items. While a debug session exists it only
    /// refreshes the breakpoints and resumes. Otherwise it saves, builds, and runs only when the
    /// sender is the run item and the build succeeded.
    /// </summary>
    private void přeložitASpustitToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (Globals.debugger != null)
      {
        updateBreakpoints();
        Globals.debugger.run();
      }
      else
      {
        SaveAll();
        msgListBox.Visible = false;
        bool OK = Compile();
        // The list grows to fit up to 15 messages plus one row but never shrinks: with ItemHeight
        // 15 and 4 messages it wants 75, so a 77-pixel list stays 77; 20 messages cap it at 225.
        msgListBox.Height = Math.Max(msgListBox.Height, msgListBox.ItemHeight * Math.Min(15, msgListBox.Items.Count + 1));
        msgListBox.Visible = true;
        if (sender == přeložitASpustitToolStripMenuItem & OK) Run();
      }
    }

    /// <summary>
    /// Ends the session on the UI thread: stops and forgets the debugger, hides the debug panel,
    /// clears the highlighted line and makes the editors editable again.
    /// </summary>
    public void OnDebugExit()
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new MethodInvoker(OnDebugExit));
        return;
      }
      if (Globals.debugger != null)
      {
        Globals.debugger.stop();
        Globals.debugger = null;
      }
      debugPanel.Visible = false;
      unmarkDbgLine();
      for (int i = 0; i < coloredTabControl.PageCount; i++)
      {
        if (coloredTabControl.GetData(i) is AsmEditor)
        {
          AsmEditor ae = (AsmEditor)coloredTabControl.GetData(i);
          ae.fctb.ReadOnly = false;
          ae.fctb.CaretVisible = true;
        }
      }
    }

    /// <summary>
    /// Shows the debug panel with fresh CPU state and forces the window to the front by briefly
    /// setting TopMost. The paused PC is mapped to a source file and 1-based line, and that file is
    /// opened or reused so the line can be highlighted at its 0-based index. A PC with no source
    /// line clears the highlight instead.
    /// </summary>
    public void OnDebugPause()
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new MethodInvoker(OnDebugPause));
        return;
      }
      debugPanel.Visible = true;
      cpuPanel.update();
      TopMost = true;
      WinAPI.SetForegroundWindow(Handle.ToInt32());
      BringToFront();
      WinAPI.SwitchToThisWindow(Handle, false);
      TopMost = false;
      string filename;
      int linenum;
      mapFile.getSource(Globals.debugger.cpu.PC, out filename, out linenum);
      if (linenum != -1)
      {
        FormEditor fe = doEdit(filename);
        if (fe != null && (fe is AsmEditor))
        {
          ((AsmEditor)fe).highlightLine(linenum - 1);
        }
      }
      else
      {
        unmarkDbgLine();
      }
    }

    /// <summary>
    /// Clears the highlighted line and hides the debug panel unless a single step is running.
    /// </summary>
    public void OnDebugRun()
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new MethodInvoker(OnDebugRun));
        return;
      }
      unmarkDbgLine();
      if (!stepDebugger) debugPanel.Visible = false;
    }

    /// <summary>
    /// Removes the execution highlight from every open assembler tab.
    /// </summary>
    public void unmarkDbgLine()
    {
      for (int i = 0; i < coloredTabControl.PageCount; i++)
      {
        if (coloredTabControl.GetData(i) is AsmEditor)
        {
          AsmEditor ae = (AsmEditor)coloredTabControl.GetData(i);
          ae.unhighlightLine();
        }
      }
    }

    /// <summary>
    /// Refreshes breakpoints before resuming so bookmarks toggled while paused take effect.
    /// </summary>
    private void runButton_Click(object sender, EventArgs e)
    {
      if (Globals.debugger != null)
      {
        updateBreakpoints();
        unmarkDbgLine();
        stepDebugger = false;
        Globals.debugger.run();
      }
    }

    /// <summary>
    /// Marks the run as a single step so OnDebugRun keeps the debug panel shown.
    /// </summary>
    private void stepIntoButton_Click(object sender, EventArgs e)
    {
      if (Globals.debugger != null)
      {
        updateBreakpoints();
        unmarkDbgLine();
        stepDebugger = true;
        Globals.debugger.step();
      }
    }

    /// <summary>
    /// Step-over clears the step flag, so the panel hides while it runs, like a normal resume.
    /// </summary>
    private void stepOverButton_Click(object sender, EventArgs e)
    {
      if (Globals.debugger != null)
      {
        updateBreakpoints();
        unmarkDbgLine();
        stepDebugger = false;
        Globals.debugger.stepOver();
      }
    }

    /// <summary>
    /// Once the global reference is null, F5 builds and launches again instead of resuming.
    /// </summary>
    private void stopButton_Click(object sender, EventArgs e)
    {
      if (Globals.debugger != null)
      {
        Globals.debugger.stop();
        Globals.debugger = null;
      }
    }

    /// <summary>
    /// Only compiler messages can be opened; clicks on plain strings or empty space (NoMatches) do
    /// nothing.
    /// </summary>
    private void msgListBox_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      int index = msgListBox.IndexFromPoint(e.Location);
      if (index != ListBox.NoMatches)
      {
        object item = msgListBox.Items[index];
        if (item is CompilerMessage)
        {
          openCELine((CompilerMessage)item);
        }
      }
    }

    private void openCELine(CompilerMessage ce)
    {
      openASMInLine(ce.Filename, ce.LineNumber - 1);
    }

    /// <summary>
    /// The file name is taken relative to the source folder; a null name is ignored, and a file
    /// whose editor is not an assembler editor is opened but not navigated.
    /// </summary>
    public void openASMInLine(string filename, int linenum)
    {
      if (filename == null) return;
      FormEditor fe = doEdit(Path.Combine(Globals.project.SourcePath, filename));
      if (fe is AsmEditor)
      {
        AsmEditor ae = (AsmEditor)fe;
        ae.fctb.Navigate(linenum);
        ae.fctb.Focus();
        ae.BringToFront();
      }
    }

    /// <summary>
    /// Opens the item's file and scrolls to its character position, jumping to the end first and
    /// then back to that position.
    /// </summary>
    public void openExploreItem(AsmEditor.ExplorerItem ei)
    {
      FormEditor fe = doEdit(Path.Combine(Globals.project.SourcePath, ei.filename));
      if (fe is AsmEditor)
      {
        AsmEditor ae = (AsmEditor)fe;
        ae.fctb.GoEnd();

        ae.fctb.SelectionStart = ei.position;
        ae.fctb.DoSelectionVisible();
        ae.fctb.Focus();
        ae.BringToFront();
      }
    }

    private void saveAllToolStripMenuItem_Click(object sender, EventArgs e)
    {
      SaveAll();
    }

    /// <summary>
    /// The collapse handler actually wired in InitializeComponent; it refuses to collapse the root
    /// node.
    /// </summary>
    private void projectExplorer_BeforeCollapse_1(object sender, TreeViewCancelEventArgs e)
    {
      e.Cancel = e.Node == rootNode;
    }

    /// <summary>
    /// Reuses the single instance created with this form, so repeated F1 presses do not open new
    /// windows.
    /// </summary>
    private void instrukčníTabulkaToolStripMenuItem_Click(object sender, EventArgs e)
    {
      form8080.Show();
      form8080.BringToFront();
    }

    private void aSCIITabulkaAKódyKlávesToolStripMenuItem_Click(object sender, EventArgs e)
    {
      asciiform.Show();
      asciiform.BringToFront();
    }

    private void oProgramuToolStripMenuItem_Click(object sender, EventArgs e)
    {
      AboutForm af = new AboutForm();
      af.ShowDialog();
    }

    /// <summary>
    /// Opens the assembler's online manual through openShell, so it also works where Process.Start
    /// cannot open an address.
    /// </summary>
    private void macroAssemblerToolStripMenuItem_Click(object sender, EventArgs e)
    {
      openShell("http://john.ccac.rwth-aachen.de:8000/as/as_EN.html");
    }

    /// <summary>
    /// F9 toggles breakpoints only when the active tab holds an assembler editor; other tabs ignore
    /// it.
    /// </summary>
    private void breakpointToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (coloredTabControl.GetData(coloredTabControl.ActivePage) is AsmEditor)
      {
        AsmEditor ae = (AsmEditor)coloredTabControl.GetData(coloredTabControl.ActivePage);
        ae.toggleBreaks();
      }
    }

    /// <summary>
    /// After initialising the repository, the tree is rebuilt so the Git node and menu state follow
    /// the project's Gitted flag.
    /// </summary>
    private void gitInitToolStripMenuItem_Click(object sender, EventArgs e)
    {
      GIT.git_init();
      updateProjektExplorer();
    }

    private void projectExplorer_AfterSelect(object sender, TreeViewEventArgs e)
    {

    }

    private void openFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
    {
    }

    /// <summary>
    /// Builds like F5 but sends the binary over the serial link instead of starting the emulator,
    /// and it does not check for a running debug session.
    /// </summary>
    private void přeložitASpustitPřesPAXToolStripMenuItem_Click(object sender, EventArgs e)
    {
      SaveAll();
      msgListBox.Visible = false;
      bool OK = Compile();
      msgListBox.Height = Math.Max(msgListBox.Height, msgListBox.ItemHeight * Math.Min(15, msgListBox.Items.Count + 1));
      msgListBox.Visible = true; if (OK) PaxRun();
    }


    /// <summary>
    /// Keeps offering the serial settings dialog until the port opens or the user cancels. It sends
    /// "#L" and two zero bytes, then the main binary's length low byte first, a 300 ms pause, the
    /// data and an XOR checksum. "#J" with two zero bytes follows only when getByte returns that
    /// same checksum.
    /// </summary>
    private void PaxRun()
    {
      PAX pax = new PAX();

      while (!pax.open())
      {
        SerialForm sf = new SerialForm();
        if (sf.ShowDialog() == DialogResult.Cancel) return;
      }
      if (pax.isOpen)
      {
        pax.send("#L");
        pax.send((byte)0);
        pax.send((byte)0);
        try
        {
          byte[] bincode = File.ReadAllBytes(Globals.project.mainbinFile);
          int checksum = 0;

          // The checksum is the XOR of all bytes, e.g. 0x12 and 0x34 give 0x26.
          foreach (byte b in bincode)
          {
            checksum = checksum ^ b;
          }
          checksum = checksum & 0xff;
          // Example: a 1000-byte binary (0x03E8) is sent as lo 0xE8 and hi 0x03.
          byte lo = (byte)(bincode.Length & 0xff);
          byte hi = (byte)((bincode.Length >> 8) & 0xff);
          pax.send(lo);
          pax.send(hi);

          Thread.Sleep(300);
          pax.send(bincode);
          pax.send((byte)checksum);
          if (pax.getByte(500) == checksum)
          {
            pax.send("#J");
            pax.send((byte)0);
            pax.send((byte)0);
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message);
        }
        finally
        {
          pax.close();
        }

      }
    }

    private void MainForm_Load(object sender, EventArgs e)
    {

    }

    private void addNewToolStripMenuItem_Click(object sender, EventArgs e)
    {

    }

    private IContainer components;
    private MenuStrip menuStrip;
    private ToolStripMenuItem souborToolStripMenuItem;
    private ToolStripMenuItem openLastToolStripMenuItem;
    private ToolStripMenuItem saveAllToolStripMenuItem;
    private ToolStripMenuItem addNewToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem1;
    private ToolStripMenuItem closeToolStripMenuItem;
    private ToolStripMenuItem sestavitToolStripMenuItem;
    private ToolStripMenuItem optionsToolStripMenuItem;
    private ToolStripMenuItem manuályToolStripMenuItem;
    private ToolStripMenuItem newProjectToolStripMenuItem;
    private ToolStripMenuItem setupToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem2;
    private ToolStripSeparator toolStripMenuItem3;
    private ToolStripMenuItem písmoToolStripMenuItem;
    /// <summary>
    /// Holds both CompilerMessage objects and plain status strings; the draw and double-click
    /// handlers tell them apart by type.
    /// </summary>
    private ListBox msgListBox;
    private Splitter splitter1;
    private Panel debugPanel;
    private ImageList explorerImageListLight;
    private ImageList explorerImageListDark;
    private Panel panelProject;
    private Splitter splitter3;
    private Panel mainPanel;
    private Label labelExplorer;
    private ScrollTreeView.ScrollTreeView projectExplorer;
    private ColoredScrollBar projectVScrollBar;
    private ColoredScrollBar projectHScrollBar;
    private FontDialog fontDialog;
    private ToolStripMenuItem openToolStripMenuItem;
    private OpenFileDialog openFileDialog;
    private ToolStripMenuItem přeložitToolStripMenuItem;
    private ToolStripMenuItem přeložitASpustitToolStripMenuItem;
    /// <summary>
    /// Supplies the address breakpoint array and the write-breakpoint field that updateBreakpoints
    /// merges into the debugger.
    /// </summary>
    private CPUpanel cpuPanel;
    private Panel panel1;
    private RadioButton viewIOButton;
    private RadioButton viewCPUButton;
    private Button stopButton;
    private Button stepOverButton;
    private Button stepIntoButton;
    private Button runButton;
    private ToolStripSeparator toolStripMenuItem4;
    private ToolStripMenuItem krokEmulaceToolStripMenuItem;
    private ToolStripMenuItem stepOverToolStripMenuItem;
    private ImageList imageListButton;
    private ToolStripMenuItem instrukčníTabulkaToolStripMenuItem;
    private ToolStripMenuItem aSCIITabulkaAKódyKlávesToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem5;
    private ToolStripMenuItem oProgramuToolStripMenuItem;
    /// <summary>
    /// Each page carries a data object, the hosted form, which is how the rest of this class finds
    /// editors by tab index.
    /// </summary>
    public ColoredTabControl coloredTabControl;
    private ToolStripMenuItem macroAssemblerToolStripMenuItem;
    private ToolStripMenuItem breakpointToolStripMenuItem;
    private ToolStripMenuItem gitInitToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem6;
    private ToolStripMenuItem přeložitASpustitPřesPAXToolStripMenuItem;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout and menu wiring. Shift+F5 and F5 share one handler that the sender tells
    /// apart, and Ctrl+F5 uses the serial route. F11, F10 and F9 reach the step-into, step-over and
    /// breakpoint handlers, and Ctrl+S saves all. Both explorer image lists share one key order, so
    /// icon indexes work in either, and the SetChildIndex calls fix the docking order of the
    /// panels.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
      this.menuStrip = new MenuStrip();
      this.souborToolStripMenuItem = new ToolStripMenuItem();
      this.newProjectToolStripMenuItem = new ToolStripMenuItem();
      this.openToolStripMenuItem = new ToolStripMenuItem();
      this.openLastToolStripMenuItem = new ToolStripMenuItem();
      this.saveAllToolStripMenuItem = new ToolStripMenuItem();
      this.addNewToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem1 = new ToolStripSeparator();
      this.gitInitToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem6 = new ToolStripSeparator();
      this.setupToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem2 = new ToolStripSeparator();
      this.closeToolStripMenuItem = new ToolStripMenuItem();
      this.sestavitToolStripMenuItem = new ToolStripMenuItem();
      this.přeložitToolStripMenuItem = new ToolStripMenuItem();
      this.přeložitASpustitToolStripMenuItem = new ToolStripMenuItem();
      this.přeložitASpustitPřesPAXToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem4 = new ToolStripSeparator();
      this.krokEmulaceToolStripMenuItem = new ToolStripMenuItem();
      this.stepOverToolStripMenuItem = new ToolStripMenuItem();
      this.breakpointToolStripMenuItem = new ToolStripMenuItem();
      this.optionsToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem3 = new ToolStripSeparator();
      this.písmoToolStripMenuItem = new ToolStripMenuItem();
      this.manuályToolStripMenuItem = new ToolStripMenuItem();
      this.instrukčníTabulkaToolStripMenuItem = new ToolStripMenuItem();
      this.aSCIITabulkaAKódyKlávesToolStripMenuItem = new ToolStripMenuItem();
      this.macroAssemblerToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem5 = new ToolStripSeparator();
      this.oProgramuToolStripMenuItem = new ToolStripMenuItem();
      this.msgListBox = new ListBox();
      this.splitter1 = new Splitter();
      this.explorerImageListLight = new ImageList(this.components);
      this.debugPanel = new Panel();
      this.cpuPanel = new CPUpanel();
      this.panel1 = new Panel();
      this.viewIOButton = new RadioButton();
      this.viewCPUButton = new RadioButton();
      this.stopButton = new Button();
      this.stepOverButton = new Button();
      this.stepIntoButton = new Button();
      this.runButton = new Button();
      this.imageListButton = new ImageList(this.components);
      this.explorerImageListDark = new ImageList(this.components);
      this.panelProject = new Panel();
      this.projectHScrollBar = new ColoredScrollBar();
      this.projectVScrollBar = new ColoredScrollBar();
      this.projectExplorer = new ScrollTreeView.ScrollTreeView();
      this.labelExplorer = new Label();
      this.splitter3 = new Splitter();
      this.coloredTabControl = new ColoredTabControl();
      this.mainPanel = new Panel();
      this.fontDialog = new FontDialog();
      this.openFileDialog = new OpenFileDialog();
      this.menuStrip.SuspendLayout();
      this.debugPanel.SuspendLayout();
      this.panel1.SuspendLayout();
      this.panelProject.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonClose
      // 
      this.buttonClose.ForeColor = Color.DarkGray;
      this.buttonClose.Location = new Point(1183, 4);
      this.buttonClose.Margin = new Padding(2);
      // 
      // buttonMax
      // 
      this.buttonMax.ForeColor = Color.DarkGray;
      this.buttonMax.Location = new Point(1154, 4);
      // 
      // buttonMin
      // 
      this.buttonMin.ForeColor = Color.DarkGray;
      this.buttonMin.Location = new Point(1125, 4);
      // 
      // menuStrip
      // 
      this.menuStrip.Font = new Font("Segoe UI", 10F);
      this.menuStrip.Items.AddRange(new ToolStripItem[] {
        this.souborToolStripMenuItem,
        this.sestavitToolStripMenuItem,
        this.optionsToolStripMenuItem,
        this.manuályToolStripMenuItem});
      this.menuStrip.Location = new Point(5, 32);
      this.menuStrip.Name = "menuStrip";
      this.menuStrip.Padding = new Padding(0);
      this.menuStrip.Size = new Size(1205, 24);
      this.menuStrip.TabIndex = 8;
      this.menuStrip.Text = "menuStrip1";
      // 
      // souborToolStripMenuItem
      // 
      this.souborToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.newProjectToolStripMenuItem,
        this.openToolStripMenuItem,
        this.openLastToolStripMenuItem,
        this.saveAllToolStripMenuItem,
        this.addNewToolStripMenuItem,
        this.toolStripMenuItem6,
        this.setupToolStripMenuItem,
        this.gitInitToolStripMenuItem,
        this.toolStripMenuItem2,
        this.closeToolStripMenuItem});
      this.souborToolStripMenuItem.ForeColor = Color.Black;
      this.souborToolStripMenuItem.MergeIndex = 0;
      this.souborToolStripMenuItem.Name = "souborToolStripMenuItem";
      this.souborToolStripMenuItem.Padding = new Padding(0);
      this.souborToolStripMenuItem.Size = new Size(56, 24);
      this.souborToolStripMenuItem.Text = "Projekt";
      // 
      // newProjectToolStripMenuItem
      // 
      this.newProjectToolStripMenuItem.Name = "newProjectToolStripMenuItem";
      this.newProjectToolStripMenuItem.Size = new Size(185, 24);
      this.newProjectToolStripMenuItem.Text = "Nový projekt...";
      this.newProjectToolStripMenuItem.Click += new EventHandler(this.newProjectToolStripMenuItem_Click);
      // 
      // openToolStripMenuItem
      // 
      this.openToolStripMenuItem.Name = "openToolStripMenuItem";
      this.openToolStripMenuItem.Size = new Size(185, 24);
      this.openToolStripMenuItem.Text = "Otevřít";
      this.openToolStripMenuItem.Click += new EventHandler(this.openToolStripMenuItem_Click);
      // 
      // openLastToolStripMenuItem
      // 
      this.openLastToolStripMenuItem.BackColor = SystemColors.Control;
      this.openLastToolStripMenuItem.ForeColor = Color.Black;
      this.openLastToolStripMenuItem.Name = "openLastToolStripMenuItem";
      this.openLastToolStripMenuItem.Size = new Size(185, 24);
      this.openLastToolStripMenuItem.Text = "Otevřít poslední...";
      // 
      // saveAllToolStripMenuItem
      // 
      this.saveAllToolStripMenuItem.ForeColor = Color.Black;
      this.saveAllToolStripMenuItem.Name = "saveAllToolStripMenuItem";
      this.saveAllToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.S;
      this.saveAllToolStripMenuItem.Size = new Size(185, 24);
      this.saveAllToolStripMenuItem.Text = "Uložit vše";
      this.saveAllToolStripMenuItem.Click += new EventHandler(this.saveAllToolStripMenuItem_Click);
      // 
      // addNewToolStripMenuItem
      // 
      this.addNewToolStripMenuItem.ForeColor = Color.Black;
      this.addNewToolStripMenuItem.Name = "addNewToolStripMenuItem";
      this.addNewToolStripMenuItem.Size = new Size(185, 24);
      this.addNewToolStripMenuItem.Text = "Nový";
      this.addNewToolStripMenuItem.Click += new EventHandler(this.addNewToolStripMenuItem_Click);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      this.toolStripMenuItem1.Size = new Size(182, 6);
      // 
      // gitInitToolStripMenuItem
      // 
      this.gitInitToolStripMenuItem.Enabled = false;
      this.gitInitToolStripMenuItem.Name = "gitInitToolStripMenuItem";
      this.gitInitToolStripMenuItem.Size = new Size(185, 24);
      this.gitInitToolStripMenuItem.Text = "Git init";
      this.gitInitToolStripMenuItem.Click += new EventHandler(this.gitInitToolStripMenuItem_Click);
      // 
      // toolStripMenuItem6
      // 
      this.toolStripMenuItem6.Name = "toolStripMenuItem6";
      this.toolStripMenuItem6.Size = new Size(182, 6);
      // 
      // setupToolStripMenuItem
      // 
      this.setupToolStripMenuItem.Name = "setupToolStripMenuItem";
      this.setupToolStripMenuItem.Size = new Size(185, 24);
      this.setupToolStripMenuItem.Text = "Nastavení";
      this.setupToolStripMenuItem.Click += new EventHandler(this.setupToolStripMenuItem_Click);
      // 
      // toolStripMenuItem2
      // 
      this.toolStripMenuItem2.Name = "toolStripMenuItem2";
      this.toolStripMenuItem2.Size = new Size(182, 6);
      // 
      // closeToolStripMenuItem
      // 
      this.closeToolStripMenuItem.ForeColor = Color.Black;
      this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
      this.closeToolStripMenuItem.Size = new Size(185, 24);
      this.closeToolStripMenuItem.Text = "Konec";
      this.closeToolStripMenuItem.Click += new EventHandler(this.closeToolStripMenuItem_Click);
      // 
      // sestavitToolStripMenuItem
      // 
      this.sestavitToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.přeložitToolStripMenuItem,
        this.přeložitASpustitToolStripMenuItem,
        this.přeložitASpustitPřesPAXToolStripMenuItem,
        this.toolStripMenuItem4,
        this.krokEmulaceToolStripMenuItem,
        this.stepOverToolStripMenuItem,
        this.breakpointToolStripMenuItem});
      this.sestavitToolStripMenuItem.ForeColor = Color.Black;
      this.sestavitToolStripMenuItem.Name = "sestavitToolStripMenuItem";
      this.sestavitToolStripMenuItem.Size = new Size(68, 24);
      this.sestavitToolStripMenuItem.Text = "Sestavit";
      // 
      // přeložitToolStripMenuItem
      // 
      this.přeložitToolStripMenuItem.Name = "přeložitToolStripMenuItem";
      this.přeložitToolStripMenuItem.ShortcutKeys = Keys.Shift | Keys.F5;
      this.přeložitToolStripMenuItem.Size = new Size(293, 24);
      this.přeložitToolStripMenuItem.Text = "Přeložit";
      this.přeložitToolStripMenuItem.Click += new EventHandler(this.přeložitASpustitToolStripMenuItem_Click);
      // 
      // přeložitASpustitToolStripMenuItem
      // 
      this.přeložitASpustitToolStripMenuItem.Name = "přeložitASpustitToolStripMenuItem";
      this.přeložitASpustitToolStripMenuItem.ShortcutKeys = Keys.F5;
      this.přeložitASpustitToolStripMenuItem.Size = new Size(293, 24);
      this.přeložitASpustitToolStripMenuItem.Text = "Přeložit a spustit";
      this.přeložitASpustitToolStripMenuItem.Click += new EventHandler(this.přeložitASpustitToolStripMenuItem_Click);
      // 
      // přeložitASpustitPřesPAXToolStripMenuItem
      // 
      this.přeložitASpustitPřesPAXToolStripMenuItem.Name = "přeložitASpustitPřesPAXToolStripMenuItem";
      this.přeložitASpustitPřesPAXToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.F5;
      this.přeložitASpustitPřesPAXToolStripMenuItem.Size = new Size(293, 24);
      this.přeložitASpustitPřesPAXToolStripMenuItem.Text = "Přeložit a spustit přes PAX";
      this.přeložitASpustitPřesPAXToolStripMenuItem.Click += new EventHandler(this.přeložitASpustitPřesPAXToolStripMenuItem_Click);
      // 
      // toolStripMenuItem4
      // 
      this.toolStripMenuItem4.Name = "toolStripMenuItem4";
      this.toolStripMenuItem4.Size = new Size(290, 6);
      // 
      // krokEmulaceToolStripMenuItem
      // 
      this.krokEmulaceToolStripMenuItem.Name = "krokEmulaceToolStripMenuItem";
      this.krokEmulaceToolStripMenuItem.ShortcutKeys = Keys.F11;
      this.krokEmulaceToolStripMenuItem.Size = new Size(293, 24);
      this.krokEmulaceToolStripMenuItem.Text = "Krok emulace";
      this.krokEmulaceToolStripMenuItem.Click += new EventHandler(this.stepIntoButton_Click);
      // 
      // stepOverToolStripMenuItem
      // 
      this.stepOverToolStripMenuItem.Name = "stepOverToolStripMenuItem";
      this.stepOverToolStripMenuItem.ShortcutKeys = Keys.F10;
      this.stepOverToolStripMenuItem.Size = new Size(293, 24);
      this.stepOverToolStripMenuItem.Text = "Step Over";
      this.stepOverToolStripMenuItem.Click += new EventHandler(this.stepOverButton_Click);
      // 
      // breakpointToolStripMenuItem
      // 
      this.breakpointToolStripMenuItem.Name = "breakpointToolStripMenuItem";
      this.breakpointToolStripMenuItem.ShortcutKeys = Keys.F9;
      this.breakpointToolStripMenuItem.Size = new Size(293, 24);
      this.breakpointToolStripMenuItem.Text = "Breakpoint";
      this.breakpointToolStripMenuItem.Click += new EventHandler(this.breakpointToolStripMenuItem_Click);
      // 
      // optionsToolStripMenuItem
      // 
      this.optionsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.toolStripMenuItem3,
        this.písmoToolStripMenuItem});
      this.optionsToolStripMenuItem.ForeColor = Color.Black;
      this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
      this.optionsToolStripMenuItem.Size = new Size(81, 24);
      this.optionsToolStripMenuItem.Text = "Nastavení";
      // 
      // toolStripMenuItem3
      // 
      this.toolStripMenuItem3.Name = "toolStripMenuItem3";
      this.toolStripMenuItem3.Size = new Size(121, 6);
      // 
      // písmoToolStripMenuItem
      // 
      this.písmoToolStripMenuItem.Name = "písmoToolStripMenuItem";
      this.písmoToolStripMenuItem.Size = new Size(124, 24);
      this.písmoToolStripMenuItem.Text = "Písmo...";
      this.písmoToolStripMenuItem.Click += new EventHandler(this.písmoToolStripMenuItem_Click);
      // 
      // manuályToolStripMenuItem
      // 
      this.manuályToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.instrukčníTabulkaToolStripMenuItem,
        this.aSCIITabulkaAKódyKlávesToolStripMenuItem,
        this.macroAssemblerToolStripMenuItem,
        this.toolStripMenuItem5,
        this.oProgramuToolStripMenuItem});
      this.manuályToolStripMenuItem.ForeColor = Color.Black;
      this.manuályToolStripMenuItem.Name = "manuályToolStripMenuItem";
      this.manuályToolStripMenuItem.Size = new Size(74, 24);
      this.manuályToolStripMenuItem.Text = "Manuály";
      // 
      // instrukčníTabulkaToolStripMenuItem
      // 
      this.instrukčníTabulkaToolStripMenuItem.Name = "instrukčníTabulkaToolStripMenuItem";
      this.instrukčníTabulkaToolStripMenuItem.ShortcutKeys = Keys.F1;
      this.instrukčníTabulkaToolStripMenuItem.Size = new Size(287, 24);
      this.instrukčníTabulkaToolStripMenuItem.Text = "8080 instrukční tabulka";
      this.instrukčníTabulkaToolStripMenuItem.Click += new EventHandler(this.instrukčníTabulkaToolStripMenuItem_Click);
      // 
      // aSCIITabulkaAKódyKlávesToolStripMenuItem
      // 
      this.aSCIITabulkaAKódyKlávesToolStripMenuItem.Name = "aSCIITabulkaAKódyKlávesToolStripMenuItem";
      this.aSCIITabulkaAKódyKlávesToolStripMenuItem.ShortcutKeys = Keys.F2;
      this.aSCIITabulkaAKódyKlávesToolStripMenuItem.Size = new Size(287, 24);
      this.aSCIITabulkaAKódyKlávesToolStripMenuItem.Text = "ASCII tabulka a kódy kláves";
      this.aSCIITabulkaAKódyKlávesToolStripMenuItem.Click += new EventHandler(this.aSCIITabulkaAKódyKlávesToolStripMenuItem_Click);
      // 
      // macroAssemblerToolStripMenuItem
      // 
      this.macroAssemblerToolStripMenuItem.Name = "macroAssemblerToolStripMenuItem";
      this.macroAssemblerToolStripMenuItem.ShortcutKeys = Keys.F3;
      this.macroAssemblerToolStripMenuItem.Size = new Size(287, 24);
      this.macroAssemblerToolStripMenuItem.Text = "Macro assembler User manual";
      this.macroAssemblerToolStripMenuItem.Click += new EventHandler(this.macroAssemblerToolStripMenuItem_Click);
      // 
      // toolStripMenuItem5
      // 
      this.toolStripMenuItem5.Name = "toolStripMenuItem5";
      this.toolStripMenuItem5.Size = new Size(284, 6);
      // 
      // oProgramuToolStripMenuItem
      // 
      this.oProgramuToolStripMenuItem.Name = "oProgramuToolStripMenuItem";
      this.oProgramuToolStripMenuItem.Size = new Size(287, 24);
      this.oProgramuToolStripMenuItem.Text = "O programu";
      this.oProgramuToolStripMenuItem.Click += new EventHandler(this.oProgramuToolStripMenuItem_Click);
      // 
      // msgListBox
      // 
      this.msgListBox.BorderStyle = BorderStyle.FixedSingle;
      this.msgListBox.Dock = DockStyle.Bottom;
      this.msgListBox.DrawMode = DrawMode.OwnerDrawFixed;
      this.msgListBox.Font = new Font("Consolas", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
      this.msgListBox.FormattingEnabled = true;
      this.msgListBox.ItemHeight = 15;
      this.msgListBox.Location = new Point(230, 720);
      this.msgListBox.Name = "msgListBox";
      this.msgListBox.Size = new Size(569, 77);
      this.msgListBox.TabIndex = 9;
      this.msgListBox.TabStop = false;
      this.msgListBox.DrawItem += new DrawItemEventHandler(this.msgListBox_DrawItem);
      this.msgListBox.MouseDoubleClick += new MouseEventHandler(this.msgListBox_MouseDoubleClick);
      // 
      // splitter1
      // 
      this.splitter1.Dock = DockStyle.Bottom;
      this.splitter1.Location = new Point(230, 797);
      this.splitter1.Name = "splitter1";
      this.splitter1.Size = new Size(569, 5);
      this.splitter1.TabIndex = 10;
      this.splitter1.TabStop = false;
      // 
      // explorerImageListLight
      // 
      this.explorerImageListLight.ImageStream = ((ImageListStreamer)(resources.GetObject("explorerImageListLight.ImageStream")));
      this.explorerImageListLight.TransparentColor = Color.Transparent;
      this.explorerImageListLight.Images.SetKeyName(0, "project light.png");
      this.explorerImageListLight.Images.SetKeyName(1, "settings.png");
      this.explorerImageListLight.Images.SetKeyName(2, "folder-light.png");
      this.explorerImageListLight.Images.SetKeyName(3, "asm-light.png");
      this.explorerImageListLight.Images.SetKeyName(4, "gfx-light.png");
      this.explorerImageListLight.Images.SetKeyName(5, "txt-light.png");
      this.explorerImageListLight.Images.SetKeyName(6, "git.png");
      // 
      // debugPanel
      // 
      this.debugPanel.BackColor = Color.FromArgb(192, 0, 0);
      this.debugPanel.Controls.Add(this.cpuPanel);
      this.debugPanel.Controls.Add(this.panel1);
      this.debugPanel.Dock = DockStyle.Right;
      this.debugPanel.Location = new Point(799, 56);
      this.debugPanel.Name = "debugPanel";
      this.debugPanel.Size = new Size(411, 746);
      this.debugPanel.TabIndex = 13;
      // 
      // cpuPanel
      // 
      this.cpuPanel.BackColor = Color.FromArgb(49, 49, 49);
      this.cpuPanel.debugger = null;
      this.cpuPanel.Dock = DockStyle.Fill;
      this.cpuPanel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
      this.cpuPanel.ForeColor = Color.DarkGray;
      this.cpuPanel.Location = new Point(0, 30);
      this.cpuPanel.Name = "cpuPanel";
      this.cpuPanel.Size = new Size(411, 716);
      this.cpuPanel.TabIndex = 0;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.viewIOButton);
      this.panel1.Controls.Add(this.viewCPUButton);
      this.panel1.Controls.Add(this.stopButton);
      this.panel1.Controls.Add(this.stepOverButton);
      this.panel1.Controls.Add(this.stepIntoButton);
      this.panel1.Controls.Add(this.runButton);
      this.panel1.Dock = DockStyle.Top;
      this.panel1.Location = new Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(411, 30);
      this.panel1.TabIndex = 2;
      // 
      // viewIOButton
      // 
      this.viewIOButton.Appearance = Appearance.Button;
      this.viewIOButton.FlatStyle = FlatStyle.Flat;
      this.viewIOButton.Location = new Point(168, 3);
      this.viewIOButton.Name = "viewIOButton";
      this.viewIOButton.Size = new Size(39, 24);
      this.viewIOButton.TabIndex = 0;
      this.viewIOButton.Text = "I/O";
      this.viewIOButton.UseCompatibleTextRendering = true;
      this.viewIOButton.UseVisualStyleBackColor = true;
      // 
      // viewCPUButton
      // 
      this.viewCPUButton.Appearance = Appearance.Button;
      this.viewCPUButton.Checked = true;
      this.viewCPUButton.FlatStyle = FlatStyle.Flat;
      this.viewCPUButton.Location = new Point(123, 3);
      this.viewCPUButton.Name = "viewCPUButton";
      this.viewCPUButton.Size = new Size(39, 24);
      this.viewCPUButton.TabIndex = 0;
      this.viewCPUButton.TabStop = true;
      this.viewCPUButton.Text = "CPU";
      this.viewCPUButton.UseCompatibleTextRendering = true;
      this.viewCPUButton.UseVisualStyleBackColor = true;
      // 
      // stopButton
      // 
      this.stopButton.FlatStyle = FlatStyle.Flat;
      this.stopButton.Image = ((Image)(resources.GetObject("stopButton.Image")));
      this.stopButton.Location = new Point(93, 3);
      this.stopButton.Name = "stopButton";
      this.stopButton.Size = new Size(24, 24);
      this.stopButton.TabIndex = 0;
      this.stopButton.UseCompatibleTextRendering = true;
      this.stopButton.UseVisualStyleBackColor = true;
      this.stopButton.Click += new EventHandler(this.stopButton_Click);
      // 
      // stepOverButton
      // 
      this.stepOverButton.FlatStyle = FlatStyle.Flat;
      this.stepOverButton.Image = ((Image)(resources.GetObject("stepOverButton.Image")));
      this.stepOverButton.Location = new Point(63, 3);
      this.stepOverButton.Name = "stepOverButton";
      this.stepOverButton.Size = new Size(24, 24);
      this.stepOverButton.TabIndex = 0;
      this.stepOverButton.UseVisualStyleBackColor = true;
      this.stepOverButton.Click += new EventHandler(this.stepOverButton_Click);
      // 
      // stepIntoButton
      // 
      this.stepIntoButton.FlatStyle = FlatStyle.Flat;
      this.stepIntoButton.Image = ((Image)(resources.GetObject("stepIntoButton.Image")));
      this.stepIntoButton.Location = new Point(33, 3);
      this.stepIntoButton.Name = "stepIntoButton";
      this.stepIntoButton.Size = new Size(24, 24);
      this.stepIntoButton.TabIndex = 0;
      this.stepIntoButton.UseVisualStyleBackColor = true;
      this.stepIntoButton.Click += new EventHandler(this.stepIntoButton_Click);
      // 
      // runButton
      // 
      this.runButton.FlatStyle = FlatStyle.Flat;
      this.runButton.ImageAlign = ContentAlignment.BottomCenter;
      this.runButton.ImageKey = "run.png";
      this.runButton.ImageList = this.imageListButton;
      this.runButton.Location = new Point(3, 3);
      this.runButton.Margin = new Padding(0);
      this.runButton.Name = "runButton";
      this.runButton.Size = new Size(24, 24);
      this.runButton.TabIndex = 0;
      this.runButton.UseCompatibleTextRendering = true;
      this.runButton.UseVisualStyleBackColor = true;
      this.runButton.Click += new EventHandler(this.runButton_Click);
      // 
      // imageListButton
      // 
      this.imageListButton.ImageStream = ((ImageListStreamer)(resources.GetObject("imageListButton.ImageStream")));
      this.imageListButton.TransparentColor = Color.Transparent;
      this.imageListButton.Images.SetKeyName(0, "run.png");
      // 
      // explorerImageListDark
      // 
      this.explorerImageListDark.ImageStream = ((ImageListStreamer)(resources.GetObject("explorerImageListDark.ImageStream")));
      this.explorerImageListDark.TransparentColor = Color.Black;
      this.explorerImageListDark.Images.SetKeyName(0, "project-dark.png");
      this.explorerImageListDark.Images.SetKeyName(1, "settings-dark.png");
      this.explorerImageListDark.Images.SetKeyName(2, "folder-dark.png");
      this.explorerImageListDark.Images.SetKeyName(3, "asm-dark.png");
      this.explorerImageListDark.Images.SetKeyName(4, "gfx-dark.png");
      this.explorerImageListDark.Images.SetKeyName(5, "txt-dark.png");
      this.explorerImageListDark.Images.SetKeyName(6, "git-dark.png");
      // 
      // panelProject
      // 
      this.panelProject.AutoScroll = true;
      this.panelProject.BorderStyle = BorderStyle.FixedSingle;
      this.panelProject.Controls.Add(this.projectHScrollBar);
      this.panelProject.Controls.Add(this.projectVScrollBar);
      this.panelProject.Controls.Add(this.projectExplorer);
      this.panelProject.Controls.Add(this.labelExplorer);
      this.panelProject.Dock = DockStyle.Left;
      this.panelProject.Location = new Point(5, 56);
      this.panelProject.Name = "panelProject";
      this.panelProject.Size = new Size(220, 746);
      this.panelProject.TabIndex = 19;
      // 
      // projectHScrollBar
      // 
      this.projectHScrollBar.ActiveColor = Color.FromArgb(176, 203, 241);
      this.projectHScrollBar.Dock = DockStyle.Bottom;
      this.projectHScrollBar.Location = new Point(0, 727);
      this.projectHScrollBar.Maximum = 2;
      this.projectHScrollBar.Name = "projectHScrollBar";
      this.projectHScrollBar.Padding = new Padding(1);
      this.projectHScrollBar.PageSize = 100;
      this.projectHScrollBar.Size = new Size(218, 17);
      this.projectHScrollBar.SmallChanges = 14;
      this.projectHScrollBar.TabIndex = 20;
      this.projectHScrollBar.Value = 0;
      this.projectHScrollBar.Vertical = false;
      // 
      // projectVScrollBar
      // 
      this.projectVScrollBar.ActiveColor = Color.FromArgb(176, 203, 241);
      this.projectVScrollBar.Dock = DockStyle.Right;
      this.projectVScrollBar.Location = new Point(201, 29);
      this.projectVScrollBar.Maximum = 2;
      this.projectVScrollBar.Name = "projectVScrollBar";
      this.projectVScrollBar.Padding = new Padding(1);
      this.projectVScrollBar.PageSize = 100;
      this.projectVScrollBar.Size = new Size(17, 715);
      this.projectVScrollBar.SmallChanges = 14;
      this.projectVScrollBar.TabIndex = 19;
      this.projectVScrollBar.Value = 0;
      this.projectVScrollBar.Vertical = true;
      // 
      // projectExplorer
      // 
      this.projectExplorer.BorderStyle = BorderStyle.None;
      this.projectExplorer.Dock = DockStyle.Fill;
      this.projectExplorer.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
      this.projectExplorer.HScrollBar = this.projectHScrollBar;
      this.projectExplorer.Indent = 20;
      this.projectExplorer.ItemHeight = 32;
      this.projectExplorer.Location = new Point(0, 29);
      this.projectExplorer.Name = "projectExplorer";
      this.projectExplorer.ShowRootLines = false;
      this.projectExplorer.Size = new Size(218, 715);
      this.projectExplorer.TabIndex = 17;
      this.projectExplorer.VScrollBar = this.projectVScrollBar;
      this.projectExplorer.BeforeCollapse += new TreeViewCancelEventHandler(this.projectExplorer_BeforeCollapse_1);
      this.projectExplorer.AfterSelect += new TreeViewEventHandler(this.projectExplorer_AfterSelect);
      this.projectExplorer.MouseDoubleClick += new MouseEventHandler(this.projectExplorer_MouseDoubleClick);
      // 
      // labelExplorer
      // 
      this.labelExplorer.Dock = DockStyle.Top;
      this.labelExplorer.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(238)));
      this.labelExplorer.Location = new Point(0, 0);
      this.labelExplorer.Name = "labelExplorer";
      this.labelExplorer.Size = new Size(218, 29);
      this.labelExplorer.TabIndex = 14;
      this.labelExplorer.Text = "Průzkumník projektu                     ";
      this.labelExplorer.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // splitter3
      // 
      this.splitter3.Location = new Point(225, 56);
      this.splitter3.Name = "splitter3";
      this.splitter3.Size = new Size(5, 746);
      this.splitter3.TabIndex = 20;
      this.splitter3.TabStop = false;
      // 
      // coloredTabControl
      // 
      this.coloredTabControl.ActiveColor = Color.FromArgb(176, 203, 241);
      this.coloredTabControl.Dock = DockStyle.Top;
      this.coloredTabControl.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
      this.coloredTabControl.ForeColor = Color.Black;
      this.coloredTabControl.Location = new Point(230, 56);
      this.coloredTabControl.Name = "coloredTabControl";
      this.coloredTabControl.PlatformHeight = 2;
      this.coloredTabControl.Size = new Size(569, 23);
      this.coloredTabControl.TabIndex = 21;
      this.coloredTabControl.TabPageColor = Color.FromArgb(141, 163, 193);
      this.coloredTabControl.TabStop = false;
      this.coloredTabControl.BookmarkClosing += new ColoredTabControl.BookmarkClosingHandler(this.coloredTabControl_BookmarkClosing);
      this.coloredTabControl.BookmarkActivating += new ColoredTabControl.BookmarkActivateHandler(this.coloredTabControl_BookmarkActivating);
      // 
      // mainPanel
      // 
      this.mainPanel.BorderStyle = BorderStyle.FixedSingle;
      this.mainPanel.Dock = DockStyle.Fill;
      this.mainPanel.Location = new Point(230, 79);
      this.mainPanel.Name = "mainPanel";
      this.mainPanel.Size = new Size(569, 641);
      this.mainPanel.TabIndex = 22;
      // 
      // fontDialog
      // 
      this.fontDialog.AllowVerticalFonts = false;
      this.fontDialog.FixedPitchOnly = true;
      this.fontDialog.Font = new Font("Consolas", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
      this.fontDialog.FontMustExist = true;
      this.fontDialog.ShowEffects = false;
      // 
      // openFileDialog
      // 
      this.openFileDialog.DefaultExt = "p85";
      this.openFileDialog.Filter = "x85|*.x85|p85|*.p85";
      this.openFileDialog.FileOk += new CancelEventHandler(this.openFileDialog_FileOk);
      // 
      // MainForm
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = Color.FromArgb(60, 60, 60);
      this.ClientSize = new Size(1215, 807);
      this.Controls.Add(this.mainPanel);
      this.Controls.Add(this.msgListBox);
      this.Controls.Add(this.splitter1);
      this.Controls.Add(this.coloredTabControl);
      this.Controls.Add(this.splitter3);
      this.Controls.Add(this.panelProject);
      this.Controls.Add(this.debugPanel);
      this.Controls.Add(this.menuStrip);
      this.ForeColor = Color.DarkKhaki;
      this.IcoImage = Resources.Ikona3;
      this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
      this.Location = new Point(0, 0);
      this.Margin = new Padding(4);
      this.MinimumSize = new Size(800, 600);
      this.Name = "MainForm";
      this.Padding = new Padding(5, 32, 5, 5);
      this.Text = "DevX85 - Projekt";
      this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
      this.FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);
      this.Load += new EventHandler(this.MainForm_Load);
      this.Controls.SetChildIndex(this.menuStrip, 0);
      this.Controls.SetChildIndex(this.debugPanel, 0);
      this.Controls.SetChildIndex(this.panelProject, 0);
      this.Controls.SetChildIndex(this.splitter3, 0);
      this.Controls.SetChildIndex(this.coloredTabControl, 0);
      this.Controls.SetChildIndex(this.buttonMax, 0);
      this.Controls.SetChildIndex(this.buttonMin, 0);
      this.Controls.SetChildIndex(this.buttonClose, 0);
      this.Controls.SetChildIndex(this.splitter1, 0);
      this.Controls.SetChildIndex(this.msgListBox, 0);
      this.Controls.SetChildIndex(this.mainPanel, 0);
      this.menuStrip.ResumeLayout(false);
      this.menuStrip.PerformLayout();
      this.debugPanel.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panelProject.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Menu item that carries the FileType it creates; both the New handler and setTheme read it
    /// back from the sender or item.
    /// </summary>
    private class FileMenuItem : ToolStripMenuItem
    {
      public FileType ft;
    }
  }
}
