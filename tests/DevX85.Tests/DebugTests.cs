/*
 * Builds and runs the template project under the debugger, pauses at breakpoints, and drives
 * stepping, running, CPU panel edits and stopping through menu items and private handlers,
 * checking registers and memory through Globals.debugger. Menu clicks a named menu item. Paused
 * waits until the editor highlights a given line. Edit commits text typed into a panel box.
 * PausedAtLoop brings a session to its first breakpoint. The session lives in the static
 * Globals.debugger, so every test that starts one ends with Quit in a finally block. The last test
 * checks the map file from line to address and back across an included file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dePMD85;
using FastColoredTextBoxNS;
using Xunit;

namespace DevX85.Tests
{
    /// <summary>
    /// Job 11: Přeložit a spustit (F5) on a copy of the Program template, with the emulator
    /// stand-in in as/; breakpoints are F9 bookmarks in main.asm.
    /// </summary>
    public class DebugTests
    {
        static void Menu(MainForm f, string item)
        {
            // Menu items are private fields of the form, looked up by name. PerformClick runs
            // their Click handlers as a user click does.
            Ide.Field<ToolStripMenuItem>(f, item).PerformClick();
        }

        // Waits for the pause that highlights the 0-based line.
        static void Paused(AsmEditor ed, int line)
        {
            // The editor stores the highlighted line in oldHighlightedLine, and polling it is how
            // a test learns that the emulator has paused there.
            Ide.Until(() => Ide.Field<int>(ed, "oldHighlightedLine") == line);
        }

        // A failed run must not leave its session to the next test.
        static void Quit()
        {
            if (Globals.debugger != null)
            {
                // The subscriber is cleared before stop and the global is reset afterwards, so the
                // next test starts with no session tied to this form.
                Globals.debugger.subscriber = null;
                Globals.debugger.stop();
                Globals.debugger = null;
            }
        }

        // Types into a panel box and presses Enter, which commits the value.
        static void Edit(CPUpanel cpu, string box, string text)
        {
            TextBox tb = Ide.Field<TextBox>(cpu, box);
            tb.Focus();
            tb.Text = text;
            // '\r' is the Enter key. Setting Text alone leaves the register unchanged.
            Ide.Call(tb, "OnKeyPress", new KeyPressEventArgs('\r'));
        }

        // Opens main.asm, sets F9 on "loop: call store" and runs F5 to the pause there.
        static AsmEditor PausedAtLoop(MainForm f)
        {
            var ed = (AsmEditor)Ide.Call(f, "doEdit", Path.Combine(Globals.project.SourcePath, "main.asm"));
            ed.fctb.Selection.Start = new Place(0, 7);
            Menu(f, "breakpointToolStripMenuItem");
            // Build and run starts the emulator, and it runs until it reaches address 08.
            Menu(f, "přeložitASpustitToolStripMenuItem");
            Paused(ed, 7);
            return ed;
        }

        [Fact]
        public void BreakpointStepsRunEditsAndStop()
        {
            using (MainForm f = Ide.Open(out string project))
            try
            {
                AsmEditor ed = PausedAtLoop(f);
                CPUpanel cpu = Ide.Field<CPUpanel>(f, "cpuPanel");
                // While paused, the debug panel is shown and the editor is read-only.
                Assert.True(Ide.Field<Panel>(f, "debugPanel").Visible);
                Assert.True(ed.fctb.ReadOnly);
                // Registers show as # followed by four hex digits: PC 0008 is the breakpoint, BC
                // 0A00 holds B = 10 from mvi b,10, HL points at 0013 where the stored bytes appear
                // below, and SP is 003D.
                Assert.Equal("#0008", Ide.Field<TextBox>(cpu, "hexBoxPC").Text);
                Assert.Equal("#0A00", Ide.Field<TextBox>(cpu, "hexBoxBC").Text);
                Assert.Equal("#0013", Ide.Field<TextBox>(cpu, "hexBoxHL").Text);
                Assert.Equal("#003D", Ide.Field<TextBox>(cpu, "hexBoxSP").Text);

                // Stepping over the call runs store to its return: PC moves past the 3-byte call
                // from 08 to 0B, SP is back at 3D, and B (0A) is now at 0013.
                Menu(f, "stepOverToolStripMenuItem");          // F10 over the call
                Paused(ed, 8);
                Assert.Equal(0x0B, Globals.debugger.cpu.PC);
                Assert.Equal(0x3D, Globals.debugger.cpu.SP);
                Assert.Equal(0x0A, Globals.debugger.ram[0x13]);

                // One step runs inx h, so HL goes from 0013 to 0014.
                Menu(f, "krokEmulaceToolStripMenuItem");       // F11: inx h
                Paused(ed, 9);
                Assert.Equal(0x14, Globals.debugger.cpu.HL);

                ed.fctb.Selection.Start = new Place(0, 7);
                Menu(f, "breakpointToolStripMenuItem");        // F9 again removes it
                Assert.False(Globals.debugger.breakPoints[0x08]);
                // With no breakpoint left, Run goes on until hlt at 0010. B has counted down to 0
                // and the ten bytes 10 down to 1 are stored from 0013.
                Ide.Call(f, "runButton_Click", null, EventArgs.Empty);
                Paused(ed, 11);                                // hlt
                Assert.Equal(0x10, Globals.debugger.cpu.PC);
                Assert.Equal(0, Globals.debugger.cpu.BC);
                Assert.Equal(new byte[] { 10, 9, 8, 7, 6, 5, 4, 3, 2, 1 }, Enumerable.Range(0x13, 10).Select(a => Globals.debugger.ram[a]));

                // PC, BC, the write breakpoint and the byte at 000C (DCR B → DCR C) edited in the panel.
                Edit(cpu, "hexBoxPC", "#000C");
                // BC 0101 sets both B and C to 1.
                Edit(cpu, "hexBoxBC", "#0101");
                Ide.Call(cpu, "label7_MouseDown", null, null);  // a click on "WBP:" enables its box
                Edit(cpu, "heWriteBP", "#0013");
                // The write breakpoint is committed as soon as Enter is pressed in its box.
                Assert.Equal(0x13, Globals.debugger.writeBreakPoint);
                Edit(cpu, "heAddressBox", "#000C");
                // Typing the hex digits 0 and d at the cursor overwrites the byte at 000C with 0D.
                Ide.Call(cpu.hexEdit, "OnKeyPress", new KeyPressEventArgs('0'));
                Ide.Call(cpu.hexEdit, "OnKeyPress", new KeyPressEventArgs('d'));
                // One step from PC 000C runs the patched DCR C. C goes from 01 to 00, so BC
                // becomes 0100, the zero flag (0x40) in PSW is set, and PC moves to 000D.
                Menu(f, "krokEmulaceToolStripMenuItem");
                Paused(ed, 10);
                Assert.Equal(0x0D, Globals.debugger.cpu.PC);
                Assert.Equal(0x0100, Globals.debugger.cpu.BC);
                Assert.Equal(0x40, Globals.debugger.cpu.PSW & 0x40);
                Assert.Equal(0x0D, Globals.debugger.ram[0x0C]);

                Ide.Call(f, "stopButton_Click", null, EventArgs.Empty);
                // The editor becomes writable again only once stopping has finished, so the test
                // waits for that before it checks that the session and the debug panel are gone.
                Ide.Until(() => !ed.fctb.ReadOnly);
                Assert.Null(Globals.debugger);
                Assert.False(Ide.Field<Panel>(f, "debugPanel").Visible);
            }
            finally
            {
                Quit();
            }
        }

        // Types keys into the memory editor at its cursor.
        static void Type(CPUpanel cpu, string keys)
        {
            // Each character is one hex digit. The tests expect each pair of digits to fill a byte
            // and move on to the next one.
            foreach (char c in keys) Ide.Call(cpu.hexEdit, "OnKeyPress", new KeyPressEventArgs(c));
        }

        [Fact]
        public void PanelKeepsRegistersOnBadTextShowsMemoryEditsAndScrolls()
        {
            using (MainForm f = Ide.Open(out string project))
            try
            {
                PausedAtLoop(f);
                CPUpanel cpu = Ide.Field<CPUpanel>(f, "cpuPanel");
                ListBox asm = Ide.Field<ListBox>(cpu, "lbAsm");

                // A box left with only # holds no number, so the panel restores the old text and
                // BC keeps 0A00.
                Edit(cpu, "hexBoxBC", "#");                     // all digits deleted
                Assert.Equal("#0A00", Ide.Field<TextBox>(cpu, "hexBoxBC").Text);
                Assert.Equal(0x0A00, Globals.debugger.cpu.BC);

                Edit(cpu, "heAddressBox", "#4000");             // a click on the track under the thumb
                var bar = Ide.Field<DevX85.ColoredScrollbar.ColoredScrollBar>(cpu, "coloredScrollBar");
                // The click is 5 pixels above the bottom edge of the bar, below the thumb placed
                // at 4000.
                var click = new MouseEventArgs(MouseButtons.Left, 1, 8, bar.Height - 5, 0);
                Ide.Call(bar, "OnMouseDown", click);
                Ide.Call(bar, "OnMouseUp", click);
                // The bar counts in 128-byte steps. Its Value is still 0x4000 / 128 = 128 after
                // the click, so the click left the position the address box set.
                Assert.Equal(0x4000 / 128, bar.Value);

                Edit(cpu, "heAddressBox", "#000C");             // DCR B → DCR C shows at once
                Type(cpu, "0D");
                // The disassembly list updates without a step. Item 8 is the line for 000C,
                // showing the new byte and its mnemonic.
                Assert.Equal(" #000C: 0D     DCR  C", asm.Items[8]);

                Edit(cpu, "heAddressBox", "#0013");             // 32 bytes of 01 (LXI B,0101) after the code
                // 32 bytes of 01 from 0013 reach 0032. Each 01 is LXI B, which takes the next two
                // bytes as its operand.
                Type(cpu, string.Concat(Enumerable.Repeat("01", 32)));
                // Eighteen wheel notches down (delta -120 each) scroll the list so that item 6 is
                // 0032, the last 01 followed by two zero bytes, which shows as LXI B,0000.
                for (int i = 0; i < 18; i++) Ide.Call(asm, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 9, 9, -120));
                Assert.Equal(" #0032: 010000 LXI  B,0000", asm.Items[6]);
            }
            finally
            {
                Quit();
            }
        }

        [Fact]
        public void MissingEmulatorIsReportedAndLeavesNoSession()
        {
            using (MainForm f = Ide.Open(out string project))
            {
                var ed = (AsmEditor)Ide.Call(f, "doEdit", Path.Combine(Globals.project.SourcePath, "main.asm"));
                // The emulator executable in the tools directory is renamed away for this test and
                // renamed back in finally, so later tests still find it.
                string exe = Path.Combine(Globals.getToolsDir(), "ePMD85.exe");
                File.Move(exe, exe + ".pryc");
                try
                {
                    bool reported = false;
                    // The next form shown is answered here. The flag records that an error was
                    // reported, and OK closes the modal box so the test can go on.
                    Ide.Answer<Form>(box => { reported = true; box.DialogResult = DialogResult.OK; });
                    Menu(f, "přeložitASpustitToolStripMenuItem");
                    Assert.True(reported);
                    // A failed start leaves no session, and the editor stays writable.
                    Assert.Null(Globals.debugger);
                    Assert.False(ed.fctb.ReadOnly);
                }
                finally
                {
                    File.Move(exe + ".pryc", exe);
                    Quit();
                }
            }
        }

        [Fact]
        public void MapFileGoesBothWaysAcrossAnInclude()
        {
            using (MainForm f = Ide.Open(out string project))
            {
                string src = Globals.project.SourcePath, main = Path.Combine(src, "main.asm"), inc = Path.Combine(src, "lib", "sub.inc");
                Directory.CreateDirectory(Path.GetDirectoryName(inc));
                // The include file holds a nop, the label sub with mvi a,1, and ret, and main.asm
                // includes it right after the stack: label.
                File.WriteAllText(inc, "        nop\nsub:    mvi a,1\n        ret\n");
                File.WriteAllText(main, File.ReadAllText(main).Replace("stack:", "stack:\n        include \"lib/sub.inc\""));
                Menu(f, "přeložitToolStripMenuItem");

                var map = new MapFile();
                map.open(Globals.project.MapFilePath);
                Assert.Equal(0x08, map.getAddress(main, 8));
                Assert.Equal(-1, map.getAddress(main, 13));
                Assert.Equal(0x3E, map.getAddress(inc.ToUpper(), 2));
                // getSource goes the other way and returns the path in its original case.
                map.getSource(0x3E, out string file, out int line);
                Assert.Equal(inc, file);
                Assert.Equal(2, line);
                map.getSource(0x11, out file, out line);
                Assert.Equal(main, file);
                Assert.Equal(15, line);
                // An address with no source line gives line -1.
                map.getSource(0x100, out file, out line);
                Assert.Equal(-1, line);
            }
        }
    }
}
