/*
 * Drives the assembler editor of main.asm in a freshly opened IDE by calling its protected key,
 * key-press, mouse and tooltip handlers through Ide.Call, so each test runs the same handler code
 * that real input reaches. OpenMain has the main form open main.asm from the current project's
 * source path. Key and Type feed keys and characters into the fctb text box. The tests check
 * column formatting and tab stops, the label list with completion and tooltips, F9 bookmarks
 * resolved to addresses through the build's map file, and a theme change that leaves the Changed
 * flag as it was.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using Xunit;

namespace DevX85.Tests
{
    /// <summary>
    /// Job 6: the assembler editor (AsmEditor on the FastColoredTextBox stand-in) of the template's
    /// main.asm, driven through the editor's key and mouse handlers.
    /// </summary>
    public class AsmEditorTests
    {
        static AsmEditor OpenMain(MainForm f)
        {
            // Calls the form's private doEdit with the full path of main.asm and casts what it
            // returns, so it needs Globals.project to point at the opened project.
            return (AsmEditor)Ide.Call(f, "doEdit", Path.Combine(Globals.project.SourcePath, "main.asm"));
        }

        static void Key(AsmEditor ed, Keys k)
        {
            // OnKeyDown gets the whole key value with its modifiers, so Keys.Control | Keys.K
            // arrives as one combined value.
            Ide.Call(ed.fctb, "OnKeyDown", new KeyEventArgs(k));
        }

        static void Type(AsmEditor ed, string s)
        {
            // Each character goes through OnKeyPress on its own, so handlers that act per
            // keystroke, such as the completion, see every letter.
            foreach (char c in s) Ide.Call(ed.fctb, "OnKeyPress", new KeyPressEventArgs(c));
        }

        [Fact]
        public void CtrlKFormatsIntoColumnsThatTabReaches()
        {
            using (MainForm f = Ide.Open(out string project))
            {
                AsmEditor ed = OpenMain(f);
                // The text mixes a labelled line, an indented instruction, a comment in column 0,
                // an indented comment, a db whose string holds a semicolon, and a lone label.
                ed.fctb.Text = "start: lxi sp,stack ; stack\n  mvi b,10\n; note\n   ; indented\nmsg: db \"a;b\",0 ; text\nloop:\n";
                ed.fctb.Selection.Start = new Place(0, 1);
                Key(ed, Keys.Control | Keys.K);

                var l = ed.fctb.Lines;
                // The fields start at 18, 24 and 40: "start:" padded to 18 puts "lxi" at 18, "lxi"
                // padded to 6 puts "sp,stack" at 24, and that padded to 16 puts "; stack" at 40.
                Assert.Equal(new[] { 18, 24, 40 }, new[] { "lxi", "sp,stack", "; stack" }.Select(s => l[0].IndexOf(s)));
                Assert.Equal("                  mvi   b,10", l[1]);
                Assert.Equal("; note", l[2]);
                Assert.Equal("                  ; indented", l[3]);
                // The semicolon inside the quoted string does not start a comment, so the whole
                // "a;b",0 operand stays in the 16-wide operand field.
                Assert.Equal("msg:".PadRight(18) + "db".PadRight(6) + "\"a;b\",0".PadRight(16) + "; text", l[4]);
                Assert.Equal(1, ed.fctb.Selection.Start.iLine);

                // Tab on an empty line stops at the same columns 18, 24 and 40.
                ed.fctb.Text = "";
                // With no text, the first Tab goes to column 18, and two more pass 24 and reach
                // 40.
                Key(ed, Keys.Tab);
                Assert.Equal(18, ed.fctb.Selection.Start.iChar);
                Key(ed, Keys.Tab);
                Key(ed, Keys.Tab);
                Assert.Equal(40, ed.fctb.Selection.Start.iChar);
            }
        }

        [Fact]
        public void LabelListCompletionAndTooltipComeFromTheSource()
        {
            using (MainForm f = Ide.Open(out string project))
            {
                AsmEditor ed = OpenMain(f);
                // The label list may fill after the editor opens, so the test waits until it has
                // entries.
                Ide.Until(() => ed.explorerList.Count > 0);
                // The titles come back in sorted order, which the expected array relies on.
                Assert.Equal(new[] { "buffer", "loop", "stack", "start", "store" }, ed.explorerList.Select(i => i.title));
                // The completion items hold the same names as the label list, compared after both
                // are sorted.
                Assert.Equal(ed.explorerList.Select(i => i.title).OrderBy(t => t), ed.popupw.Select(i => i.Text).OrderBy(t => t));
                Assert.Contains("uloží hodnotu B", ed.popupw.First(i => i.Text == "store").ToolTipText);

                // The tooltip handler is called directly with the hovered word store and fills the
                // title and text of the event args in place.
                var tip = new ToolTipNeededEventArgs(new Place(0, 14), "store");
                Ide.Call(ed, "fctb_ToolTipNeeded", ed.fctb, tip);
                Assert.StartsWith("store", tip.ToolTipTitle);
                Assert.Contains("uloží hodnotu B", tip.ToolTipText);

                // Two typed letters open the completion; Enter inserts the chosen label.
                ed.fctb.Selection.Start = new Place(0, 12);
                Type(ed, "lo");
                Key(ed, Keys.Enter);
                Assert.Equal("loop", ed.fctb.Lines[12]);
                Assert.True(ed.Changed);
            }
        }

        [Fact]
        public void F9BookmarkIsTheBreakpointAtItsAddress()
        {
            using (MainForm f = Ide.Open(out string project))
            {
                // The build runs first so that the map file the bookmark is resolved through
                // exists.
                Ide.Field<ToolStripMenuItem>(f, "přeložitToolStripMenuItem").PerformClick();
                AsmEditor ed = OpenMain(f);
                ed.fctb.Selection.Start = new Place(0, 7);          // loop: call store
                Key(ed, Keys.F9);
                Bookmark bm = ed.fctb.Bookmarks.Single();
                // The bookmark is named after the editor's file, which is how it is matched to a
                // source file in the map.
                Assert.Equal(ed.FileName, bm.Name);
                Assert.Equal(7, bm.LineIndex);

                // MainForm turns it into an address through the map file of the build.
                var map = new MapFile();
                map.open(Globals.project.MapFilePath);
                Assert.Equal(0x08, map.getAddress(bm.Name, bm.LineIndex + 1));

                // The bookmark follows its line; F9 and a gutter double-click remove and add it.
                ed.fctb.Selection.Start = new Place(0, 3);
                Key(ed, Keys.Enter);
                Assert.Equal(8, ed.fctb.Bookmarks.Single().LineIndex);
                ed.fctb.Selection.Start = new Place(0, 8);
                Key(ed, Keys.F9);
                Assert.Empty(ed.fctb.Bookmarks);
                Point p = ed.fctb.PlaceToPoint(new Place(0, 8));
                Ide.Call(ed.fctb, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 2, p.Y + 2, 0));
                Assert.Equal(8, ed.fctb.Bookmarks.Single().LineIndex);
            }
        }

        [Fact]
        public void ThemeRecolouringKeepsChanged()
        {
            using (MainForm f = Ide.Open(out string project))
            {
                AsmEditor ed = OpenMain(f);
                Assert.False(ed.Changed);
                var dark = new DarkTheme();
                // setTheme changes the back colour but must not set Changed on an unedited file.
                ed.setTheme(dark);
                Assert.False(ed.Changed);
                Assert.Equal(dark.AsmBackColor, ed.fctb.BackColor);

                Type(ed, "x");
                Assert.True(ed.Changed);
                // Going back to the default Theme must not clear a Changed that a real edit set.
                ed.setTheme(new Theme());
                Assert.True(ed.Changed);
            }
        }
    }
}
