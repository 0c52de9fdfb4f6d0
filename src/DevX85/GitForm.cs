using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevX85
{
    /// <summary>
    /// The "GIT" page: the project repository's status and history, read-only.
    /// </summary>
    public class GitForm : FormEditor
    {
        private TextBox tbStatus;
        private TextBox tbLog;
        private Label labelStatus;
        private Label labelLog;
        private SplitContainer split;

        public GitForm()
        {
            Text = Globals.GIT_TITLE;
            split = new SplitContainer();
            split.Orientation = Orientation.Horizontal;
            split.Size = new Size(800, 600);
            // The size is set before the splitter distance so that 200 fits inside the container;
            // docking then resizes it.
            split.SplitterDistance = 200;
            split.Dock = DockStyle.Fill;
            tbStatus = addBox(split.Panel1, "Stav (git status)", out labelStatus);
            tbLog = addBox(split.Panel2, "Historie (git log)", out labelLog);
            Controls.Add(split);
            // The page is refreshed each time its tab is shown again.
            VisibleChanged += (s, e) => { if (Visible) LoadData(); };
            LoadData();
        }

        private TextBox addBox(Control parent, string caption, out Label label)
        {
            TextBox tb = new TextBox();
            tb.Multiline = true;
            tb.ReadOnly = true;
            tb.WordWrap = false;
            tb.ScrollBars = ScrollBars.Both;
            tb.TabStop = false;
            tb.BorderStyle = BorderStyle.None;
            tb.Dock = DockStyle.Fill;
            tb.Font = new Font(FontFamily.GenericMonospace, 10F);
            label = new Label();
            label.Text = caption;
            label.Dock = DockStyle.Top;
            label.Height = 22;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Font = new Font("Microsoft Sans Serif", 10F);
            // The fill box is added before the top label. Docking lays out the later-added control
            // first, so the label takes the top strip and the box fills the rest.
            parent.Controls.Add(tb);
            parent.Controls.Add(label);
            return tb;
        }

        public override void LoadData()
        {
            // Without an open project there is nothing to query, and the boxes keep their previous
            // text.
            if (Globals.project == null) return;
            tbStatus.Text = fix(GIT.run("status"));
            // One line per commit: short hash, date as YYYY-MM-DD, author and subject, separated
            // by two spaces.
            tbLog.Text = fix(GIT.run("log --date=short --pretty=format:\"%h  %ad  %an  %s\""));
        }

        // TextBox potřebuje konce řádků CRLF.
        private static string fix(string s)
        {
            // Line ends are first reduced to LF, so existing CRLF pairs don't become CR CR LF.
            return s.Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        public override void setTheme(Theme t)
        {
            base.setTheme(t);
            BackColor = t.BackColor;
            split.BackColor = t.ControlColor;
            foreach (Control c in new Control[] { tbStatus, tbLog, labelStatus, labelLog })
            {
                c.BackColor = t.BackColor;
                c.ForeColor = t.ControlTextColor;
            }
        }
    }
}
