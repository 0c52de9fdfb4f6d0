/*
 * Builds copies of the Program template through MainForm's Přeložit menu item and checks the
 * messages and the bin/, PMD and PTP files it produces. Expected tape bytes come from Tape, which
 * builds a record the same way the PMD writer lays it out. Each test starts from its own temporary
 * template copy. The Include helper edits that copy before the build. Only one test calls PMDFile
 * and PTPFile directly, to check what they do when the data file is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace DevX85.Tests
{
    /// <summary>
    /// Job 10: Sestavit > Přeložit through MainForm on a copy of the Program template, with the
    /// assembler stand-in in as/ next to the test assembly.
    /// </summary>
    public class BuildTests
    {
        /// <summary>
        /// Expected build output of the unchanged template; its 19 bytes are the size the build
        /// reports and the value _MAINSIZE takes in the loader test.
        /// </summary>
        static readonly byte[] MainBin = { 0x31, 0x3D, 0x00, 0x06, 0x0A, 0x21, 0x13, 0x00, 0xCD, 0x11, 0x00, 0x23, 0x05, 0xC2, 0x08, 0x00, 0x76, 0x70, 0xC9 };

        static string NewProject()
        {
            // Ide.NewProject returns Program.x85 inside a fresh temp folder whose name contains a
            // space; the folder is kept so tests can edit src/ and read bin/.
            return Path.GetDirectoryName(Ide.NewProject());
        }

        // Opens the project, lets setup change it, runs Přeložit and returns the message list.
        static object[] Build(string dir, Action<Project85> setup = null)
        {
            using (MainForm form = Ide.Start())
            {
                form.openProject(Path.Combine(dir, "Program.x85"));
                // setup runs after openProject, so it changes the project already loaded into
                // Globals.project, which the build then reads.
                setup?.Invoke(Globals.project);
                Ide.Field<ToolStripMenuItem>(form, "přeložitToolStripMenuItem").PerformClick();
                // The items are copied out here because the using block disposes the form and its
                // list box on return.
                return Ide.Field<ListBox>(form, "msgListBox").Items.Cast<object>().ToArray();
            }
        }

        // Writes src/<folder>/<name> and includes it in main.asm after the "stack:" label (line 21), before END.
        static void Include(string dir, string folder, string name, string text)
        {
            Directory.CreateDirectory(Path.Combine(dir, "src", folder));
            File.WriteAllText(Path.Combine(dir, "src", folder, name), text);
            string main = Path.Combine(dir, "src", "main.asm");
            // Replace inserts the include after every "stack:" in main.asm, and the folder goes in
            // as given, so parentheses or spaces reach the assembler unchanged.
            File.WriteAllText(main, File.ReadAllText(main).Replace("stack:", "stack:\n        include \"" + folder + "/" + name + "\""));
        }

        // A tape record as PMDFile and PTPFile write it: lead-in, header with its sum, data with its sum.
        static List<byte> Tape(int start, byte[] data)
        {
            // The lead-in is 48 bytes: 16 of 0xFF, 16 zeros, 16 of 0x55.
            var b = Enumerable.Repeat((byte)0xFF, 16).Concat(Enumerable.Repeat((byte)0, 16)).Concat(Enumerable.Repeat((byte)0x55, 16)).ToList();
            // Start and length minus one are stored low byte first; for 19 data bytes the length
            // field is 18, 0.
            var h = new List<byte> { 1, (byte)'?', (byte)start, (byte)(start >> 8), (byte)(data.Length - 1), (byte)((data.Length - 1) >> 8) };
            h.AddRange(Encoding.ASCII.GetBytes("PROGRAM "));
            b.AddRange(h);
            // Casting to byte keeps the sum modulo 256; lead-in 48 + header 14 + sum 1 gives the
            // 63 bytes the PTP test splits off.
            b.Add((byte)h.Sum(x => x));
            b.AddRange(data);
            b.Add((byte)data.Sum(x => x));
            return b;
        }

        [Fact]
        public void Template_BuildsBinPmdPtpAndReportsSize()
        {
            string dir = NewProject();
            var items = Build(dir).Select(i => i.ToString()).ToList();
            Assert.Contains("Překlad úspěšně dokončen!", items);
            // 19 is MainBin.Length; the hex form is padded to four digits.
            Assert.Contains("Velikost: 19 B / 0x0013 B", items);
            Assert.Equal(MainBin, File.ReadAllBytes(Path.Combine(dir, "bin", "main.bin")));
            var pmd = Tape(0, MainBin);
            Assert.Equal(pmd.ToArray(), File.ReadAllBytes(Path.Combine(dir, "bin", "Program.pmd")));
            // PTP: the 63-byte header record and the 20-byte data record, each after its length.
            var ptp = new List<byte> { 63, 0 };
            ptp.AddRange(pmd.Take(63));
            // 20 = the 19 data bytes plus their sum byte.
            ptp.AddRange(new byte[] { 20, 0 });
            ptp.AddRange(pmd.Skip(63));
            Assert.Equal(ptp.ToArray(), File.ReadAllBytes(Path.Combine(dir, "bin", "Program.ptp")));
        }

        [Fact]
        public void Error_IsListedWithFileAndLine()
        {
            string dir = NewProject();
            Include(dir, "lib (2)", "bad.inc", "        nop\n        jmp nikam\n");   // a folder name with parentheses
            var items = Build(dir);
            var ce = Assert.Single(items.OfType<CompilerMessage>());
            Assert.True(ce.isError);
            Assert.Equal(Path.Combine("lib (2)", "bad.inc"), ce.Filename);
            Assert.Equal(2, ce.LineNumber);
            Assert.StartsWith(Path.Combine("lib (2)", "bad.inc") + "(2): chyba: ", ce.ToString());
            Assert.Contains("main.asm nelze přeložit!", items.Select(i => i.ToString()));
            Assert.False(File.Exists(Path.Combine(dir, "bin", "main.bin")));
        }

        [Fact]
        public void UnreadableDataIsReportedAndNoBrokenTapeIsWritten()
        {
            string dir = NewProject(), gone = Path.Combine(dir, "bin", "nic.bin");
            PMDFile pmd = new PMDFile(Path.Combine(dir, "a.pmd"));
            PTPFile ptp = new PTPFile(Path.Combine(dir, "a.ptp"));
            int reported = 0;
            // Answer arms a timer that closes the next visible modal form with OK, letting the
            // dialog writeFile opens for the missing nic.bin return; it stops after one answer, so
            // the second writer needs its own.
            Ide.Answer<Form>(box => { reported++; box.DialogResult = DialogResult.OK; });
            pmd.writeHeader(0, '?', 0, 19, "PROGRAM");
            pmd.writeFile(gone);
            Ide.Answer<Form>(box => { reported++; box.DialogResult = DialogResult.OK; });
            ptp.writeHeader(0, '?', 0, 19, "PROGRAM");
            ptp.writeFile(gone);
            pmd.close();
            ptp.close();
            Assert.Equal(2, reported);
            // Both headers were written, yet after close neither tape file exists.
            Assert.False(File.Exists(Path.Combine(dir, "a.pmd")));
            Assert.False(File.Exists(Path.Combine(dir, "a.ptp")));
        }

        [Fact]
        public void Loader_GetsMainSize()
        {
            string dir = NewProject();
            File.WriteAllText(Path.Combine(dir, "src", "loader.asm"), "        org 0\n        lxi b,_MAINSIZE\n        ret\n");
            Build(dir, p => p.LoaderASMFile = "loader.asm");
            // The 19 is _MAINSIZE, the main binary's length, stored low byte first.
            byte[] loader = { 0x01, 19, 0x00, 0xC9 };
            Assert.Equal(loader, File.ReadAllBytes(Path.Combine(dir, "bin", "loader.bin")));
            // With a loader the tape holds the loader at 0x8000 - 4, then the main data and its sum.
            var pmd = Tape(0x8000 - 4, loader);
            // The main data follows the loader's record with no header of its own, then its own
            // sum.
            pmd.AddRange(MainBin);
            pmd.Add((byte)MainBin.Sum(x => x));
            Assert.Equal(pmd.ToArray(), File.ReadAllBytes(Path.Combine(dir, "bin", "Program.pmd")));
        }
    }
}
