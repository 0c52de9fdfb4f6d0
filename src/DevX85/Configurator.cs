/*
 * Shows a start page with two panels: recently used projects as links on the left, and on the
 * right a list of project templates for making a new project. The template list is built from
 * subfolders of two templates directories, in the application folder and in the per-user
 * application data folder. Creating a project copies the chosen template folder into the target
 * path under the project name, renames its .x85 file to match, and opens it through
 * Globals.mainform.openProject. setTheme recolours both panels and rebuilds the template list,
 * because the icon file chosen for each template depends on the theme.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DevX85
{
    public partial class Configurator : FormEditor
    {
        public Configurator()
        {
            InitializeComponent();
        }

        // Aktualizuje seznam posledních souborů.
        private void updateMRU()
        {
            // Each entry gets a 20 px row starting at y = 30, below the 22 px header label. The
            // third entry (i = 2) therefore sits at y = 70. Links are only added, never removed,
            // so this runs once, from Load.
            int i = 0;

            foreach (FileInfo fi in Globals.mruList.FileInfos)
            {
                LinkLabel link = new LinkLabel();
                link.SetBounds(15, i * 20 + 30, gbProjects.Width - 30, 20);
                link.Text = Path.GetFileName(fi.FullName);
                link.Visible = true;
                // The click handler reads the full path back from Tag, while the link shows only
                // the file name.
                link.Tag = fi.FullName;
                link.LinkColor = this.ForeColor;
                link.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
                ToolTip tt = new ToolTip();
                tt.SetToolTip(link, fi.FullName);
                gbProjects.Controls.Add(link);
                i = i + 1;
            }
        }

        private void addTemplateFromDirectory(string root)
        {
            try
            {
                // Every subfolder counts as a template. A missing root throws from GetDirectories
                // and is swallowed by the outer catch, so that location adds nothing.
                foreach (string dir in Directory.GetDirectories(root, "*"))
                {
                    bool imageLoaded = false;
                    try
                    {
                        Image img;
                        // dark_icon.png if it exist and dark them is enabled
                        if (Globals.currentTheme.DarkImages && File.Exists(Path.Combine(dir, "dark_icon.png")))
                            img = Image.FromFile(Path.Combine(dir, "dark_icon.png"));
                        else
                            img = Image.FromFile(Path.Combine(dir, "icon.png"));

                        // A folder whose icon is missing or unreadable throws here, and
                        // imageLoaded stays false.
                        imageList.Images.Add(img);
                        imageLoaded = true;
                    }
                    catch (Exception) {}
                    if (imageLoaded)
                    {
                        ListViewItem item = new ListViewItem();
                        item.Text = Path.GetFileNameWithoutExtension(dir);
                        // The image was added just before this line, so it is the last one in the
                        // shared list. This holds only while images and items are added in the
                        // same order.
                        item.ImageIndex = imageList.Images.Count - 1;
                        item.Tag = dir;
                        try
                        {
                            // A missing tooltip.txt leaves an empty tooltip instead of aborting
                            // the template.
                            item.ToolTipText = File.ReadAllText(Path.Combine(dir, "tooltip.txt"));
                        }
                        catch (Exception) { item.ToolTipText = ""; }
                        listView.Items.Add(item);
                    }
                    else
                        listView.Items.Add(new ListViewItem(Path.GetFileNameWithoutExtension(dir)) { Tag = dir });

                }
            }
            catch (Exception) { }
        }

        // Aktualizuje seznam šablon.
        private void updateTemplates()
        {
            // Both lists are cleared together so image indices start again at 0 and match the new
            // items.
            listView.Clear();
            imageList.Images.Clear();
            // Application templates are listed first, then the per-user ones, and a folder name
            // present in both appears twice.
            addTemplateFromDirectory(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "templates"));
            addTemplateFromDirectory(Path.Combine(Application.LocalUserAppDataPath, "templates"));
        }

        // Událost vznikne, když je konfigurátor načtený a je zobrazený.
        private void Configurator_Load(object sender, EventArgs e)
        {
            updateMRU();    // aktualizuje poslední použité soubory
            updateTemplates(); // naplní položky šablon
        }

        // Metoda nastaví podle zadaného motivu barvy a fonty pro komponenty konfigurátoru.
        public override void setTheme(Theme t)
        {
            base.setTheme(t);
            BackColor = t.BackColor;
            // Barvy pozadí pro oba panely.
            gbProjects.BackColor = Globals.currentTheme.BackColor;
            panelNewProject.BackColor = Globals.currentTheme.BackColor;
            // Barvy fontů pro LinkLabel s posledními soubory.
            foreach (Control c in gbProjects.Controls)
                if (c is LinkLabel) ((LinkLabel)c).LinkColor = this.ForeColor;
            // Barvy okna s výběrem šablony.
            foreach (Control c in panelNewProject.Controls)
            {
                c.BackColor = t.BackColor;
                c.ForeColor = t.ControlTextColor;
            }
            // Rebuilding the list picks dark_icon.png or icon.png again for the new theme.
            updateTemplates();
        }

        // Událost vznikne, když je kliknuto na poslední soubory.
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Globals.mainform.openProject((String)((LinkLabel)sender).Tag);
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            FolderSelectDialog ofd = new FolderSelectDialog();
            ofd.Title = "Složka projektu";
            ofd.InitialDirectory = Properties.Settings.Default.DefaultNewProjectPath;
            // textBoxPath is bound to DefaultNewProjectPath with OnPropertyChanged, so setting
            // Text updates the setting, and Save then persists it.
            if (ofd.ShowDialog(IntPtr.Zero))
            {
                textBoxPath.Text = ofd.FileName;
                DevX85.Properties.Settings.Default.Save();
            }
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so this enables Create exactly when one template is selected.
            buttonCreate.Enabled = listView.SelectedIndices.Count == 1;
        }

        private void buttonCreate_Click(object sender, EventArgs e)
        {
            if (listView.SelectedItems.Count == 0) return;

            string source = (string)listView.SelectedItems[0].Tag;
            // For path C:\Work and name Demo the new folder is C:\Work\Demo, and the opened file
            // is C:\Work\Demo\Demo.x85.
            string dest = Path.Combine(textBoxPath.Text, textBoxProject.Text);
            // An existing folder is refused so that no files of another project are overwritten.
            if (Directory.Exists(dest))
            {
                MessageBox.Show("Složka s tímto projektem již existuje!");
                return;
            }

            Copy(source, dest);

            Globals.mainform.openProject(Path.Combine(dest, Path.ChangeExtension(textBoxProject.Text, ".x85")));
        }

        /// <summary>
        /// Copies the template tree recursively. At every level it skips icon.png, dark_icon.png
        /// and tooltip.txt, compared case-insensitively. Every .x85 file is renamed to the project
        /// name, so Demo.v1 becomes Demo.x85. File.Copy does not overwrite, so a second .x85 file
        /// in the same folder throws.
        /// </summary>
        private void Copy(string sourceDir, string targetDir)
        {
            Directory.CreateDirectory(targetDir);

            foreach (string f in Directory.GetFiles(sourceDir))
                if (0 != string.Compare(Path.GetFileName(f), "icon.png", true) && 0 != string.Compare(Path.GetFileName(f), "dark_icon.png", true) && 0 != string.Compare(Path.GetFileName(f), "tooltip.txt", true))
                    if (0 == string.Compare(Path.GetExtension(f), ".x85", true))
                        File.Copy(f, Path.Combine(targetDir, Path.ChangeExtension(textBoxProject.Text, ".x85")));
                    else
                        File.Copy(f, Path.Combine(targetDir, Path.GetFileName(f)));

            foreach (string f in Directory.GetDirectories(sourceDir))
                Copy(f, Path.Combine(targetDir, Path.GetFileName(f)));
        }

        private void panelNewProject_Paint(object sender, PaintEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.panelNewProject = new System.Windows.Forms.Panel();
            this.buttonCreate = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.listView = new System.Windows.Forms.ListView();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxProject = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.gbProjects = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelNewProject.SuspendLayout();
            this.gbProjects.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(64, 64);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panelNewProject
            // 
            this.panelNewProject.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelNewProject.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelNewProject.Controls.Add(this.buttonCreate);
            this.panelNewProject.Controls.Add(this.label3);
            this.panelNewProject.Controls.Add(this.listView);
            this.panelNewProject.Controls.Add(this.buttonBrowse);
            this.panelNewProject.Controls.Add(this.label5);
            this.panelNewProject.Controls.Add(this.textBoxPath);
            this.panelNewProject.Controls.Add(this.label6);
            this.panelNewProject.Controls.Add(this.textBoxProject);
            this.panelNewProject.Controls.Add(this.label2);
            this.panelNewProject.Location = new System.Drawing.Point(206, 0);
            this.panelNewProject.Name = "panelNewProject";
            this.panelNewProject.Size = new System.Drawing.Size(891, 593);
            this.panelNewProject.TabIndex = 1;
            // 
            // buttonCreate
            // 
            this.buttonCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCreate.Enabled = false;
            this.buttonCreate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCreate.Location = new System.Drawing.Point(803, 557);
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Size = new System.Drawing.Size(75, 23);
            this.buttonCreate.TabIndex = 14;
            this.buttonCreate.Text = "Vytvořit";
            this.buttonCreate.UseVisualStyleBackColor = true;
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label3.Location = new System.Drawing.Point(8, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(111, 17);
            this.label3.TabIndex = 12;
            this.label3.Text = "Výchozí šablona";
            // 
            // listView
            // 
            this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView.BackColor = System.Drawing.Color.White;
            this.listView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.listView.HideSelection = false;
            this.listView.LargeImageList = this.imageList;
            this.listView.Location = new System.Drawing.Point(11, 53);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Scrollable = false;
            this.listView.ShowItemToolTips = true;
            this.listView.Size = new System.Drawing.Size(867, 448);
            this.listView.TabIndex = 11;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBrowse.Location = new System.Drawing.Point(853, 523);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(25, 24);
            this.buttonBrowse.TabIndex = 10;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label5.Location = new System.Drawing.Point(124, 504);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(465, 17);
            this.label5.TabIndex = 8;
            this.label5.Text = "Složka vytvoření projektu (zde se vytvoří nová složka s názvem projektu)";
            // 
            // textBoxPath
            // 
            this.textBoxPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxPath.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::DevX85.Properties.Settings.Default, "DefaultNewProjectPath", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textBoxPath.Location = new System.Drawing.Point(127, 524);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.ReadOnly = true;
            this.textBoxPath.Size = new System.Drawing.Size(720, 23);
            this.textBoxPath.TabIndex = 6;
            this.textBoxPath.Text = global::DevX85.Properties.Settings.Default.DefaultNewProjectPath;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label6.Location = new System.Drawing.Point(8, 504);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(103, 17);
            this.label6.TabIndex = 9;
            this.label6.Text = "Název projektu";
            // 
            // textBoxProject
            // 
            this.textBoxProject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxProject.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxProject.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textBoxProject.Location = new System.Drawing.Point(11, 524);
            this.textBoxProject.Name = "textBoxProject";
            this.textBoxProject.Size = new System.Drawing.Size(111, 23);
            this.textBoxProject.TabIndex = 7;
            this.textBoxProject.Text = "Projekt";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new System.Drawing.Point(-1, -1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(891, 22);
            this.label2.TabIndex = 1;
            this.label2.Text = "Vytvořit nový projekt";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbProjects
            // 
            this.gbProjects.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbProjects.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gbProjects.Controls.Add(this.label1);
            this.gbProjects.Location = new System.Drawing.Point(0, 0);
            this.gbProjects.Name = "gbProjects";
            this.gbProjects.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gbProjects.Size = new System.Drawing.Size(209, 593);
            this.gbProjects.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(-1, -1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(209, 22);
            this.label1.TabIndex = 1;
            this.label1.Text = "Otevřít projekt";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Configurator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1097, 593);
            this.Controls.Add(this.panelNewProject);
            this.Controls.Add(this.gbProjects);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Configurator";
            this.Text = "Configurator";
            this.Load += new System.EventHandler(this.Configurator_Load);
            this.panelNewProject.ResumeLayout(false);
            this.panelNewProject.PerformLayout();
            this.gbProjects.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components;
        private System.Windows.Forms.Panel gbProjects;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelNewProject;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListView listView;
        private Button buttonBrowse;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxPath;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxProject;
        /// <summary>
        /// Shared with listView as its LargeImageList, with 64×64 images. Its indices must stay
        /// aligned with the template items.
        /// </summary>
        private ImageList imageList;
        private SaveFileDialog saveFileDialog;
        private Button buttonCreate;
    }
}
