/*
 * Provides an assembly-source editor tab built on FastColoredTextBox. It loads and saves a file,
 * colours comments, directives, labels and strings as the text changes, and lays lines out in
 * fixed columns on Ctrl+K. When typing pauses, a copy of the text is scanned on a thread-pool
 * thread for unindented labels and the comments around them. The results are sorted into the side
 * grid and merged with the labels of every open AsmEditor tab into the autocomplete menu, and
 * tooltips and Ctrl+click lookups use those lists. Bookmarks serve as breakpoints, and toggling
 * one makes the main form resend all breakpoints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using DevX85.ColoredScrollbar;
using DevX85.ScrolledDataGridView;
using FastColoredTextBoxNS;

namespace DevX85
{
    public class AsmEditor : FormEditor
    {
        /// <summary>
        /// Highlighting styles used by the TextChanged handler; setTheme replaces all five with
        /// theme-coloured brushes and re-runs highlighting over the whole text.
        /// </summary>
        Style CommentStyle = new TextStyle(Brushes.Green, null, FontStyle.Italic);
        Style DirectiveStyle = new TextStyle(Brushes.Red, null, FontStyle.Bold);
        Style LabelStyle = new TextStyle(Brushes.MediumBlue, null, FontStyle.Bold);
        Style SubLabelStyle = new TextStyle(Brushes.MediumSlateBlue, null, FontStyle.Bold);
        TextStyle StringStyle = new TextStyle(Brushes.Brown, null, FontStyle.Italic);

        private AutocompleteMenu popupMenu;
        /// <summary>
        /// Zero-based line index that currently has the yellow background, or -1 when no line is
        /// highlighted.
        /// </summary>
        private int oldHighlightedLine = -1;
        /// <summary>
        /// Labels of this file sorted by title. It is replaced as a whole on the UI thread by
        /// ReBuildObjectExplorer, and it backs both the grid rows and findItem.
        /// </summary>
        public List<AsmEditor.ExplorerItem> explorerList = new List<AsmEditor.ExplorerItem>();
        /// <summary>
        /// Autocomplete items for this file's labels. ReBuildObjectExplorer of every AsmEditor
        /// reads this field from all open tabs to build its merged menu.
        /// </summary>
        public List<AutocompleteItem> popupw = new List<AutocompleteItem>();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Splitter splitter1;
        private DevX85.ColoredScrollbar.ColoredScrollBar csbVertical;
        private DevX85.ColoredScrollbar.ColoredScrollBar csbHorizontal;
        public FastColoredTextBoxNS.FastColoredTextBox fctb;
        private DevX85.ColoredScrollbar.ColoredScrollBar csbLabels;
        private DevX85.ScrolledDataGridView.SDataGridView dgvObjectExplorer;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;

        public AsmEditor()
        {
            InitializeComponent();
            popupMenu = new AutocompleteMenu(fctb);
            // The menu opens only after two characters of a word are typed.
            popupMenu.MinFragmentLength = 2;
            popupMenu.Items.MaximumSize = new Size(200, 300);
            popupMenu.Items.Width = 200;
            popupMenu.AlwaysShowTooltip = true;
            popupMenu.ToolTipDuration = 5000;
            // Stops at 18, 24 and 40 are the same column widths that formatAsmText writes for
            // label, mnemonic and comment.
            fctb.clearTabStops();
            fctb.addTabStop(18);
            fctb.addTabStop(24);
            fctb.addTabStop(40);
        }

        public override void LoadData()
        {
            fctb.Text = File.ReadAllText(this.FileName);
            // Clearing undo means the loaded text cannot be undone back to an empty box.
            fctb.ClearUndo();
            fctb.Font = new Font(Properties.Settings.Default.FontName, Properties.Settings.Default.FontSize, FontStyle.Bold);
            // Reset after setting Text, because assigning Text raises TextChanged, which marks the
            // editor as changed.
            base.Changed = false;

            // The text can't be edited while a debugger session object exists.
            fctb.ReadOnly = Globals.debugger != null;
        }

        public override void SaveData()
        {
            File.WriteAllText(this.FileName, fctb.Text);
            base.Changed = false;
        }

        public void unhighlightLine()
        {
            if (oldHighlightedLine > -1)
            {
                fctb[oldHighlightedLine].BackgroundBrush = null;
            }
            oldHighlightedLine = -1;
            fctb.Invalidate();
        }

        /// <summary>
        /// Takes a zero-based line index. Only one line is marked at a time, because the previous
        /// one is cleared first. The form is then brought to the front with the caret on that line.
        /// </summary>
        public void highlightLine(int number)
        {
            unhighlightLine();
            fctb[number].BackgroundBrush = Brushes.Yellow;
            oldHighlightedLine = number;
            fctb.Navigate(number);
            fctb.Focus();
            this.BringToFront();
            this.Activate();
            this.Focus();
        }

        private void fastColoredTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit marks the document dirty. LoadData and setTheme reset the flag after they
            // assign text themselves.
            base.Changed = true;

            // Only the changed range is restyled. Old styles are removed first so that text which
            // no longer matches loses its colour.
            e.ChangedRange.ClearStyle(CommentStyle, DirectiveStyle, LabelStyle, SubLabelStyle, StringStyle);
            e.ChangedRange.SetStyle(CommentStyle, @";.*$", RegexOptions.Compiled | RegexOptions.Multiline);
            // Directives match as whole words in any letter case.
            e.ChangedRange.SetStyle(DirectiveStyle, @"\b(EQU|DB|DS|CPU|ORG|INCLUDE|BINCLUDE|DW|REPT|ENDM|MACRO|SET|WHILE|IF|ELSEIF|ENDIF|PHASE|DEPHASE|IFNB|WARNING|SWITCH|CASE|ELSECASE|ENDCASE|FUNCTION|OUTRADIX)\b", RegexOptions.IgnoreCase);
            // Anchored at the start of the text or right after a newline, so only identifiers
            // beginning in column 0 count as labels. Indented mnemonics are not coloured as
            // labels.
            e.ChangedRange.SetStyle(LabelStyle, @"(\n|\A)[A-Z,_]+[A-Z,0-9,_]*[\:]?", RegexOptions.IgnoreCase);
            // A line starting with one or more dots is coloured as a sub-label instead.
            e.ChangedRange.SetStyle(SubLabelStyle, @"(\n|\A)[\.]+[A-Z,0-9,_]*[\:]?", RegexOptions.IgnoreCase);
            // Covers empty quotes, @-prefixed strings, and double- or single-quoted strings whose
            // closing quote is not preceded by a backslash.
            e.ChangedRange.SetStyle(StringStyle, @"""""|@""""|''|@"".*?""|(?<!@)(?<range>"".*?[^\\]"")|'.*?[^\\]'");
        }

        private void AsmEditor_VisibleChanged(object sender, EventArgs e)
        {
            // Each time the tab is shown or hidden, keyboard focus goes to the text box.
            ActiveControl = fctb;
            fctb.Focus();
        }

        private void fastColoredTextBox_FontChanged(object sender, EventArgs e)
        {
            // Zooming or any other font change of the text box is written back to the settings,
            // and the settings are flagged as needing to be saved.
            Properties.Settings.Default.FontSize = fctb.Font.Size;
            Globals.settingsChanged = true;
        }

        private void AsmEditor_FontChanged(object sender, EventArgs e)
        {
            // Rebuilds the text box font from the stored name and size. This raises the text box
            // FontChanged handler, which stores the same size back.
            fctb.Font = new Font(Properties.Settings.Default.FontName, Properties.Settings.Default.FontSize, FontStyle.Bold);
        }

        override public void setTheme(Theme t)
        {
            base.setTheme(t);

            fctb.LineNumberColor = t.LineNumberColor;
            fctb.IndentBackColor = t.AsmBackColor;
            fctb.CaretColor = t.AsmTextColor;
            fctb.ForeColor = t.AsmTextColor;
            fctb.BackColor = t.AsmBackColor;
            fctb.SelectionColor = t.AsmSelectColor;
            dgvObjectExplorer.BackgroundColor = t.AsmBackColor;
            dgvObjectExplorer.GridColor = t.AsmBackColor;
            dgvObjectExplorer.ForeColor = t.AsmTextColor;
            dgvObjectExplorer.RowsDefaultCellStyle.BackColor = t.AsmBackColor;
            dgvObjectExplorer.RowsDefaultCellStyle.ForeColor = t.AsmTextColor;
            splitter1.BackColor = t.ControlColor;

            this.CommentStyle = new TextStyle(new SolidBrush(t.AsmCommentColor), null, FontStyle.Bold | FontStyle.Italic);
            this.DirectiveStyle = new TextStyle(new SolidBrush(t.AsmDirectivesColor), null, FontStyle.Bold);
            this.LabelStyle = new TextStyle(new SolidBrush(t.AsmLabelColor), null, FontStyle.Bold);
            this.SubLabelStyle = new TextStyle(new SolidBrush(t.AsmSubLabelColor), null, FontStyle.Bold);
            this.StringStyle = new TextStyle(new SolidBrush(t.AsmStringColor), null, FontStyle.Italic | FontStyle.Bold);
            // The old styles must be dropped from the style buffer and from every character before
            // the new style objects can be applied.
            fctb.ClearStylesBuffer();
            fctb.Range.ClearStyle(StyleIndex.All);
            // OnTextChanged re-runs highlighting on the whole text but also sets Changed, so the
            // flag is saved and restored around it.
            bool chg = this.Changed;
            fctb.OnTextChanged();
            this.Changed = chg;

            popupMenu.BackColor = t.AsmBackColor;
            popupMenu.ForeColor = t.AsmTextColor;
            popupMenu.SelectedColor = fctb.SelectionColor;
        }

        /// <summary>
        /// Runs on a thread-pool thread with a snapshot of the text, so it touches controls only
        /// inside BeginInvoke. Any exception, per match or overall, is swallowed and leaves the
        /// previous lists in place.
        /// </summary>
        void ReBuildObjectExplorer(string text)
        {
            try
            {
                List<AsmEditor.ExplorerItem> list = new List<AsmEditor.ExplorerItem>();

                // popupw is replaced, not cleared, once the new list is full, so another editor
                // that reads it mid-rebuild sees either the old list or the new one.
                var popup = new List<AutocompleteItem>();

                //find function, label, sublabel ...
                int lastMethodIndex = -1;
                // Matches each line that begins in column 0 with a letter (a label) or with ';' (a
                // whole-line comment); indented code lines are not matched.
                Regex lineRegex = new Regex(@"(\n|\A)(([A-Z])+[A-Z,0-9,_]*|;.*$)", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                int lastComEnd = -1;
                int lastComStart = -1;
                foreach (Match m in lineRegex.Matches(text))
                {
                    try
                    {
                        string li = m.Value.Trim();
                        if (li[0] == ';')
                        {
                            // Builds one block from consecutive comment lines. For "\n; a\n;
                            // b\nFOO", the first match at 0 gives start 1 and end 4. The next
                            // match at index 4 equals the end, so the end grows by 4 to 8, and the
                            // block is "; a\n; b".
                            if (lastComStart == -1)
                            {
                                lastComStart = m.Index + 1;
                                lastComEnd = lastComStart + m.Value.Length - 1;
                            }
                            else
                            {
                                // A comment whose preceding newline does not sit at the current
                                // block end starts a new block.
                                if (lastComEnd != m.Index)
                                {
                                    lastComStart = m.Index + 1;
                                    lastComEnd = lastComStart + m.Value.Length - 1;
                                }
                                else
                                {
                                    lastComEnd += m.Value.Length;
                                }
                            }
                            continue;

                        }
                        // The title is cut at the first space or colon.
                        int fi = li.IndexOfAny(new char[] { ' ', ':' });
                        if (fi >= 0)
                        {
                            li = li.Substring(0, fi);
                        }
                        li = li.Trim();
                        // position is the character index just after the newline that precedes the
                        // label.
                        var item = new ExplorerItem { title = li, position = m.Index + 1, filename = this.FileName };

                        //get comment
                        int i = m.Index + 1;
                        string comment = "";
                        string comtext = "";
                        if (lastComStart > -1)
                        {
                            // This block is the last run of comment lines seen before this label,
                            // even if code lines lie between them. Only this label uses it.
                            comtext = text.Substring(lastComStart, lastComEnd - lastComStart);
                            lastComStart = -1;

                        }
                        //find comment
                        do
                        {
                            char ch = text[i++];
                            if (ch == '\n') break;
                            if (ch == ';')
                            {
                                var startc = i;
                                while (text[i++] != '\n' && i < text.Length) ;
                                comment = text.Substring(startc, i - startc);
                                break;
                            }
                        }
                        while (i < text.Length);

                        // The tooltip is the comment block above the label followed by the label's
                        // own end-of-line comment; either part may be empty.
                        item.tooltipText = comtext + comment;
                        item.tooltipTitle = li + "   (" + Path.GetFileName(this.FileName) + ")";

                        list.Add(item);
                        popup.Add(new AutocompleteItem(li, 0, null, item.tooltipTitle, item.tooltipText));

                    }
                    catch { }
                }
                // Assigned before the merge below, so this editor's fresh labels are included when
                // it is itself one of the tabs.
                this.popupw = popup;
                var popupAll = new List<AutocompleteItem>();
                for (int n = 0; n < Globals.mainform.coloredTabControl.PageCount; n++)
                {
                    if (Globals.mainform.coloredTabControl.GetData(n) is AsmEditor)
                    {
                        AsmEditor ed = (AsmEditor)Globals.mainform.coloredTabControl.GetData(n);
                        popupAll.AddRange(ed.popupw);
                    }
                }
                // lastMethodIndex stays -1, so this sorts the whole list by title using
                // culture-sensitive string comparison.
                list.Sort(lastMethodIndex + 1, list.Count - (lastMethodIndex + 1), new ExplorerItemComparer());

                // Applies the merged menu, the new list and the grid row count together on the
                // form's thread, so RowCount always matches the list being shown.
                this.BeginInvoke(new Action(() =>
                {
                    popupMenu.Items.SetAutocompleteItems(popupAll);
                    explorerList = list;
                    dgvObjectExplorer.RowCount = explorerList.Count;
                    dgvObjectExplorer.Invalidate();
                }));
            }
            catch { }
        }

        private class ExplorerItemComparer : IComparer<AsmEditor.ExplorerItem>
        {
            public int Compare(AsmEditor.ExplorerItem x, AsmEditor.ExplorerItem y)
            {
                // Orders explorer items by title only; items with equal titles keep no particular
                // order.
                return x.title.CompareTo(y.title);
            }
        }

        /// <summary>
        /// One label found in a file. position is the character offset of its line start, and the
        /// tooltip fields hold what hover and autocomplete display.
        /// </summary>
        public class ExplorerItem
        {
            public string title;
            public int position;
            public string filename;
            public string tooltipText;
            public string tooltipTitle;
        }

        /// <summary>
        /// The grid is in virtual mode and asks for each cell here. Only the second column shows
        /// the title, and index errors during a list swap are swallowed.
        /// </summary>
        private void dgvObjectExplorer_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                var item = explorerList[e.RowIndex];
                if (e.ColumnIndex == 1)
                {
                    e.Value = item.title;
                }
            }
            catch { }
        }

        private void fastColoredTextBox_TextChangedDelayed(object sender, TextChangedEventArgs e)
        {
            // The text is copied on the UI thread before the rebuild is queued, so the worker
            // never reads the control.
            var text = (sender as FastColoredTextBox).Text;
            ThreadPool.QueueUserWorkItem(o =>
            {
                ReBuildObjectExplorer(text);
            });
        }

        private void dgvObjectExplorer_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var fctb = this.fctb;
            if (fctb != null)
            {
                // Going to the end first and then to the item's position makes DoSelectionVisible
                // scroll back up to reach the label's line.
                var item = explorerList[e.RowIndex];
                fctb.GoEnd();
                fctb.SelectionStart = item.position;
                fctb.DoSelectionVisible();
                fctb.Focus();
            }
        }

        private void fastColoredTextBox_ScrollbarsUpdated(object sender, EventArgs e)
        {
            // The text box's own scrollbars are hidden, so these coloured bars are resynchronised
            // whenever its scroll ranges change.
            csbVertical.update(fctb);
            csbHorizontal.update(fctb);
        }

        private void coloredScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Forwards bar movement to the text box; the flag is false while the thumb is being
            // dragged or dropped.
            fctb.OnScroll(e, e.Type != ScrollEventType.ThumbTrack && e.Type != ScrollEventType.ThumbPosition);
        }

        private void AsmEditor_Load(object sender, EventArgs e)
        {
        }

        private void fctb_Resize(object sender, EventArgs e)
        {
            // Shrinking and restoring the size by one pixel leaves the value unchanged but
            // re-applies it after the resize, before the coloured bars read it.
            fctb.AutoScrollMinSize = fctb.AutoScrollMinSize - new Size(1, 0);
            fctb.AutoScrollMinSize = fctb.AutoScrollMinSize + new Size(1, 0);

            csbVertical.update(fctb);
            csbHorizontal.update(fctb);
        }

        private void csbLabels_Scroll(object sender, ScrollEventArgs e)
        {
        }

        private void AsmEditor_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyData == (Keys.Control | Keys.K))
            {
                // Reformatting replaces the whole text, so the caret place and scroll offset are
                // saved here and put back afterwards.
                var startplace = fctb.Selection.Start;
                int scr = fctb.VerticalScroll.Value;
                formatAsmText();
                fctb.Navigate(startplace.iLine);
                fctb.Selection.Start = startplace;
                fctb.VerticalScroll.Value=scr;
            }

            if (e.KeyData == Keys.F9)
            {
                // F9 toggles a breakpoint on the caret line.
                toggleBreaks(fctb.Selection.Start.iLine);
            }
        }

        public void toggleBreaks()
        {
            toggleBreaks(fctb.Selection.Start.iLine);
        }

        /// <summary>
        /// A line holding a bookmark is a breakpoint. Breakpoints are resent to the main form both
        /// when one is added and when one is removed.
        /// </summary>
        void toggleBreaks(int iLine)
        {
            if (fctb.Bookmarks.Contains(iLine))
            {
                fctb.Bookmarks.Remove(iLine);
                Globals.mainform.ResendBreakPoints();
                return;
            }
            fctb.Bookmarks.Add(iLine, this.FileName);
            Globals.mainform.ResendBreakPoints();
        }

        private void fctb_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //add breakpoint
            if(e.X<fctb.LeftIndent)
            {
                Place p = fctb.PointToPlace(e.Location);
                toggleBreaks(p.iLine);
            }
        }

        /// <summary>
        /// Splits on spaces, ignoring spaces inside double quotes and never returning empty tokens
        /// for runs of spaces. For example, db "a b", 0 gives db, "a b", and 0. An all-blank input
        /// gives one empty token.
        /// </summary>
        string[] split(string s)
        {
            var list = new List<string>();
            int last = 0;
            bool quote = false;
            s = s.Trim();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\"')
                {
                    quote = !quote;
                }
                if (quote) continue;
                if (s[i] == ' ')
                {                    
                    if (last == i)
                    {
                        last++;
                        continue;
                    }
                    list.Add(s.Substring(last, i - last));
                    last = i + 1;
                }
            }
            list.Add(s.Substring(last, s.Length - last));
            return list.ToArray();
        }
        public  void formatAsmText()
        {
            // Rebuilds every line into fixed columns: label padded to 18, mnemonic padded to 6,
            // operands next, and any comment starting at column 40. The result replaces the whole
            // text.
            StringBuilder sb = new StringBuilder(fctb.Lines.Count);
            foreach(var l in fctb.Lines)
            {
                if(l.Length==0)
                {
                    // Empty lines pass through unchanged.
                    sb.Append("\n");
                    continue;
                }
                string t = l.Trim();
                if (t.StartsWith(";"))
                {
                    // An indented whole-line comment is moved to column 18; a comment in column 0
                    // stays where it is.
                    if (l[0] == ' ')
                        sb.Append("                  " + t + "\n");
                    else
                        sb.Append(l.TrimEnd() + "\n");
                    continue;
                }

                // Here a semicolon inside a quoted string, honouring backslash escapes, is not
                // taken as the comment start, on lines with a label or without.
                int icom = -1;
                bool quote = false;
                bool esc = false;
                for (int i = 0; i < l.Length; i++)
                {
                    if (quote)
                    {
                        if (esc)
                        {
                            esc = false;
                        }
                        else
                        if (l[i] == '\\')
                        {
                            esc = true;
                        }
                        else
                        if (l[i] == '"')
                        {
                            quote = false;
                        }
                    }
                    else
                    {
                        if (l[i] == '"')
                        {
                            quote = true;
                        }
                        else
                        if(l[i]==';')
                        {
                            icom = i;
                            break;
                        }
                    }
                }

                // A line starting with any character other than a space is treated as having a
                // label. For "loop: mvi a,5 ; x", the tokens are loop:, mvi and a,5. The line is
                // padded to column 40, and "; x" follows.
                if (l[0]!=' ')
                {
                    string comment = String.Empty;
                    StringBuilder sn = new StringBuilder();
                    string[] ls;
                    if (icom != -1)
                    {
                        comment = l.Substring(icom);
                        ls = split(l.Substring(0, icom));
                    }
                    else
                    {
                        ls = split(l);
                    }
                    sn.Append(String.Format("{0,-17} ", ls[0]));
                    // A label with no mnemonic puts its comment at column 18, in the mnemonic
                    // slot, and that comment is not repeated at column 40.
                    if (ls.Length == 1)
                    {
                        sn.Append(String.Format("{0,-5} ", comment));
                        comment = String.Empty;
                    }
                    if (ls.Length > 1)
                    {
                        sn.Append(String.Format("{0,-5} ", ls[1]));
                    }
                    if (ls.Length > 2 && ls[2][0] != ';')
                    {
                        for (int i = 2; i < ls.Length; i++)
                        {
                            sn.Append(ls[i] + " ");
                        }
                    }
                    sb.Append(String.Format("{0,-40}{1}", sn.ToString(), comment).TrimEnd() + "\n");
                    continue;
                }
                if (l[0]==' ')
                {
                    string comment = String.Empty;
                    string[] ls;
                    if (icom != -1)
                    {
                        comment = l.Substring(icom);
                        ls = split(l.Substring(0, icom));
                    }
                    else
                    {
                        ls = split(l);
                    }
                    StringBuilder sn = new StringBuilder();
                    // Indented lines have no label, so the mnemonic starts at column 18.
                    sn.Append("                  ");
                    if (ls.Length > 0)
                    {
                        sn.Append(String.Format("{0,-5} ", ls[0]));
                    }
                    if (ls.Length > 1 && ls[1][0] != ';')
                    {
                        for (int i = 1; i < ls.Length; i++)
                        {
                            sn.Append(ls[i] + " ");
                        }
                    }
                    sb.Append(String.Format("{0,-40}{1}", sn.ToString(), comment).TrimEnd() + "\n");
                    continue;
                }

                sb.Append(" " + l.TrimEnd()+"\n");

            }
            // TrimEnd removes the trailing line break and any blank lines at the end of the file.
            fctb.Text = sb.ToString().TrimEnd();
        }

        public AsmEditor.ExplorerItem findItem(string s)
        {
            // Returns the first item whose title matches exactly and case-sensitively, or null.
            // The search is linear over the last completed rebuild.
            foreach (var i in explorerList)
            {
                if (i.title.CompareTo(s) == 0) return i;
            }
            return null;
        }

        public AsmEditor.ExplorerItem findItemInAllAsm(string s)
        {
            // Searches open tabs in order, and the first AsmEditor that knows the label wins.
            // Lists from other tabs may lag until their delayed rebuild finishes.
            for (int n = 0; n < Globals.mainform.coloredTabControl.PageCount; n++)
            {
                if (Globals.mainform.coloredTabControl.GetData(n) is AsmEditor)
                {
                    AsmEditor ed = (AsmEditor)Globals.mainform.coloredTabControl.GetData(n);
                    AsmEditor.ExplorerItem ex = ed.findItem(s);
                    if (ex != null) return ex;
                }
            }
            return null;
        }

        private void fctb_ToolTipNeeded(object sender, ToolTipNeededEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.HoveredWord))
            {
                // Hovering a known label from any open assembly tab shows the same title and text
                // that the autocomplete menu uses.
                var ex = findItemInAllAsm(e.HoveredWord);
                if (ex != null)
                {
                    e.ToolTipTitle = ex.tooltipTitle;
                    e.ToolTipText = ex.tooltipText;
                }
            }
        }

        private void fctb_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void fctb_MouseDown(object sender, MouseEventArgs e)
        {
            //load and save cursor navigation
            if (e.Button == MouseButtons.XButton1)
            {
                fctb.DoAction(FCTBAction.NavigateBackward);
            }
            if (e.Button == MouseButtons.XButton2)
            {
                fctb.DoAction(FCTBAction.NavigateForward);
            }
            
            // Ctrl must be the only modifier held; a left-click then asks the main form to open
            // the label's definition.
            if (ModifierKeys == Keys.Control && e.Button == MouseButtons.Left)
            {
                Place place = fctb.PointToPlace(e.Location);
                // The word under the caret is taken as the run of letters, digits and underscores,
                // so a register and punctuation such as "h,label" stay out of the lookup.
                string word = fctb.GetRange(place, place).GetFragment(@"\w").Text;
                AsmEditor.ExplorerItem ex = findItemInAllAsm(word);
                if (ex != null)
                {
                    Globals.mainform.openExploreItem(ex);
                    var p1 = fctb.PlaceToPoint(fctb.Selection.Start);
                    var mousepos = e.Location;
                    mousepos.Offset(p1.X - e.Location.X, p1.Y - e.Location.Y);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer-created components along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the controls: the text box fills the form with its scrollbars hidden,
        /// and the coloured bars drive it instead. The virtual-mode label grid uses csbLabels as
        /// its vertical bar. AsmEditor_KeyDown is attached to both the text box and the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AsmEditor));
            this.fctb = new FastColoredTextBoxNS.FastColoredTextBox();
            this.csbHorizontal = new DevX85.ColoredScrollbar.ColoredScrollBar();
            this.csbVertical = new DevX85.ColoredScrollbar.ColoredScrollBar();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.csbLabels = new DevX85.ColoredScrollbar.ColoredScrollBar();
            this.dgvObjectExplorer = new DevX85.ScrolledDataGridView.SDataGridView();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.fctb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvObjectExplorer)).BeginInit();
            this.SuspendLayout();
            // 
            // fctb
            // 
            this.fctb.AutoCompleteBracketsList = new char[] { '(', ')', '{', '}', '[', ']', '\"', '\"', '\'', '\'' };
            this.fctb.AutoIndentChars = false;
            this.fctb.AutoIndentExistingLines = false;
            this.fctb.AutoScrollMinSize = new System.Drawing.Size(59, 14);
            this.fctb.BackBrush = null;
            this.fctb.BookmarkColor = System.Drawing.Color.Red;
            this.fctb.CharHeight = 14;
            this.fctb.CharWidth = 8;
            this.fctb.CommentPrefix = "";
            this.fctb.CurrentLineColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.fctb.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.fctb.DisabledColor = System.Drawing.Color.FromArgb(100, 180, 180, 180);
            this.fctb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fctb.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold);
            this.fctb.Hotkeys = resources.GetString("fctb.Hotkeys");
            this.fctb.IndentBackColor = System.Drawing.Color.Transparent;
            this.fctb.IsReplaceMode = false;
            this.fctb.Location = new System.Drawing.Point(0, 0);
            this.fctb.Name = "fctb";
            this.fctb.Paddings = new System.Windows.Forms.Padding(0);
            this.fctb.ReservedCountOfLineNumberChars = 5;
            this.fctb.SelectionColor = System.Drawing.Color.FromArgb(60, 0, 0, 255);
            this.fctb.ServiceColors = null;
            this.fctb.ShowScrollBars = false;
            this.fctb.Size = new System.Drawing.Size(401, 457);
            this.fctb.TabIndex = 2;
            this.fctb.Zoom = 100;
            this.fctb.ToolTipNeeded += new System.EventHandler<FastColoredTextBoxNS.ToolTipNeededEventArgs>(this.fctb_ToolTipNeeded);
            this.fctb.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.fastColoredTextBox_TextChanged);
            this.fctb.TextChangedDelayed += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.fastColoredTextBox_TextChangedDelayed);
            this.fctb.ScrollbarsUpdated += new System.EventHandler(this.fastColoredTextBox_ScrollbarsUpdated);
            this.fctb.FontChanged += new System.EventHandler(this.fastColoredTextBox_FontChanged);
            this.fctb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AsmEditor_KeyDown);
            this.fctb.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.fctb_MouseDoubleClick);
            this.fctb.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fctb_MouseDown);
            this.fctb.MouseMove += new System.Windows.Forms.MouseEventHandler(this.fctb_MouseMove);
            this.fctb.Resize += new System.EventHandler(this.fctb_Resize);
            // 
            // csbHorizontal
            // 
            this.csbHorizontal.ActiveColor = System.Drawing.Color.FromArgb(176, 203, 241);
            this.csbHorizontal.BackColor = System.Drawing.Color.DimGray;
            this.csbHorizontal.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.csbHorizontal.Location = new System.Drawing.Point(0, 457);
            this.csbHorizontal.Maximum = 1000;
            this.csbHorizontal.Name = "csbHorizontal";
            this.csbHorizontal.Padding = new System.Windows.Forms.Padding(1);
            this.csbHorizontal.PageSize = 100;
            this.csbHorizontal.Size = new System.Drawing.Size(401, 17);
            this.csbHorizontal.SmallChanges = 14;
            this.csbHorizontal.TabIndex = 4;
            this.csbHorizontal.Value = 0;
            this.csbHorizontal.Vertical = false;
            this.csbHorizontal.Scroll += new System.Windows.Forms.ScrollEventHandler(this.coloredScrollBar_Scroll);
            // 
            // csbVertical
            // 
            this.csbVertical.ActiveColor = System.Drawing.Color.FromArgb(176, 203, 241);
            this.csbVertical.BackColor = System.Drawing.Color.DimGray;
            this.csbVertical.Dock = System.Windows.Forms.DockStyle.Right;
            this.csbVertical.Location = new System.Drawing.Point(401, 0);
            this.csbVertical.Maximum = 500;
            this.csbVertical.Name = "csbVertical";
            this.csbVertical.Padding = new System.Windows.Forms.Padding(1);
            this.csbVertical.PageSize = 100;
            this.csbVertical.Size = new System.Drawing.Size(17, 474);
            this.csbVertical.SmallChanges = 1;
            this.csbVertical.TabIndex = 3;
            this.csbVertical.Value = 0;
            this.csbVertical.Vertical = true;
            this.csbVertical.Scroll += new System.Windows.Forms.ScrollEventHandler(this.coloredScrollBar_Scroll);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(418, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1, 474);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // csbLabels
            // 
            this.csbLabels.ActiveColor = System.Drawing.Color.FromArgb(176, 203, 241);
            this.csbLabels.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.csbLabels.Location = new System.Drawing.Point(531, 0);
            this.csbLabels.Maximum = 2000;
            this.csbLabels.Name = "csbLabels";
            this.csbLabels.Padding = new System.Windows.Forms.Padding(1);
            this.csbLabels.PageSize = 100;
            this.csbLabels.Size = new System.Drawing.Size(17, 474);
            this.csbLabels.SmallChanges = 10;
            this.csbLabels.TabIndex = 7;
            this.csbLabels.Value = 0;
            this.csbLabels.Vertical = true;
            this.csbLabels.Scroll += new System.Windows.Forms.ScrollEventHandler(this.csbLabels_Scroll);
            // 
            // dgvObjectExplorer
            // 
            this.dgvObjectExplorer.AllowUserToAddRows = false;
            this.dgvObjectExplorer.AllowUserToDeleteRows = false;
            this.dgvObjectExplorer.AllowUserToResizeColumns = false;
            this.dgvObjectExplorer.AllowUserToResizeRows = false;
            this.dgvObjectExplorer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvObjectExplorer.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvObjectExplorer.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvObjectExplorer.ColumnHeadersVisible = false;
            this.dgvObjectExplorer.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column2,
            this.Column1});
            this.dgvObjectExplorer.Cursor = System.Windows.Forms.Cursors.Hand;
            this.dgvObjectExplorer.Dock = System.Windows.Forms.DockStyle.Right;
            this.dgvObjectExplorer.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvObjectExplorer.Location = new System.Drawing.Point(419, 0);
            this.dgvObjectExplorer.MultiSelect = false;
            this.dgvObjectExplorer.Name = "dgvObjectExplorer";
            this.dgvObjectExplorer.ReadOnly = true;
            this.dgvObjectExplorer.RowHeadersVisible = false;
            this.dgvObjectExplorer.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvObjectExplorer.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvObjectExplorer.ShowCellErrors = false;
            this.dgvObjectExplorer.ShowCellToolTips = false;
            this.dgvObjectExplorer.ShowEditingIcon = false;
            this.dgvObjectExplorer.ShowRowErrors = false;
            this.dgvObjectExplorer.Size = new System.Drawing.Size(129, 474);
            this.dgvObjectExplorer.TabIndex = 8;
            this.dgvObjectExplorer.VirtualMode = true;
            this.dgvObjectExplorer.VScrollBar = this.csbLabels;
            this.dgvObjectExplorer.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvObjectExplorer_CellMouseDoubleClick);
            this.dgvObjectExplorer.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgvObjectExplorer_CellValueNeeded);
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 15;
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // AsmEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 474);
            this.Controls.Add(this.fctb);
            this.Controls.Add(this.csbHorizontal);
            this.Controls.Add(this.csbVertical);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.csbLabels);
            this.Controls.Add(this.dgvObjectExplorer);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AsmEditor";
            this.Text = "AsmEditor";
            this.Load += new System.EventHandler(this.AsmEditor_Load);
            this.FontChanged += new System.EventHandler(this.AsmEditor_FontChanged);
            this.VisibleChanged += new System.EventHandler(this.AsmEditor_VisibleChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AsmEditor_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.fctb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvObjectExplorer)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
