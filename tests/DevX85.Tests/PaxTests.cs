/*
 * Checks the build-and-run-through-PAX command against a device stub that sits behind a socat
 * pseudo-terminal. Pty links a fixed port path to either the stub process or a bare second pty,
 * and Stop kills that socat process. Open probes a port by setting the static PAX.lastPort, then
 * opening and closing a PAX instance. Repo finds the stub binaries by walking up from the test
 * output folder. Each test starts its socat before probing and stops it in finally, because later
 * tests reuse the same port paths and Ide.cs turns off parallel test runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DevX85.Tests
{
    /// <summary>
    /// Job 12: Ctrl+F5 (Přeložit a spustit přes PAX) against the device stand-in stubs/pax on a socat
    /// pty. Mono 6.8 opens a pty only with LD_PRELOAD=stubs/pax/bin/Debug/libptyfix.so set for the run.
    /// </summary>
    public class PaxTests
    {
        /// <summary>
        /// These are fixed link paths. DevicePort gets the answering stub and SilentPort gets a pty
        /// where nothing replies.
        /// </summary>
        const string DevicePort = "/dev/ttyUSB18", SilentPort = "/dev/ttyUSB19";

        static string Repo(string rel)
        {
            // Looks for rel under the output folder, then under each parent in turn, and returns
            // the first match. The loop ends when GetDirectoryName returns null above the root,
            // and the method then throws.
            for (string d = AppDomain.CurrentDomain.BaseDirectory; d != null; d = Path.GetDirectoryName(d))
                if (File.Exists(Path.Combine(d, rel))) return Path.Combine(d, rel);
            throw new FileNotFoundException(rel);
        }

        static Process Pty(string link, string other)
        {
            // The first socat address creates a pty and symlinks it at link. Raw mode with echo
            // off passes bytes unchanged. The second address is the far end, either an EXEC
            // command or another PTY.
            Process p = Process.Start(new ProcessStartInfo("socat", "PTY,link=" + link + ",raw,echo=0 " + other) { UseShellExecute = false });
            // Waits up to 50 × 100 ms = 5 s for the symlink and returns either way, so a link that
            // never appears shows up later as a failed open.
            for (int i = 0; i < 50 && !File.Exists(link); i++) Thread.Sleep(100);
            return p;
        }

        static void Stop(Process p)
        {
            Process.Start("kill", p.Id.ToString()).WaitForExit();
            p.WaitForExit(5000);
        }

        static bool Open(string port)
        {
            // lastPort is static, so this chooses the port for the next PAX created anywhere in
            // the process, including the IDE's own.
            PAX.lastPort = port;
            PAX pax = new PAX();
            bool ok = pax.open();
            // Closes the port whatever the result, so the menu command can open it again.
            pax.close();
            return ok;
        }

        [Fact]
        public void CtrlF5SendsMainBinToDevice()
        {
            string project, recv = Path.Combine(Path.GetTempPath(), "pax-" + Guid.NewGuid().ToString("N") + ".bin");
            Process dev = Pty(DevicePort, "EXEC:\"mono " + Repo("stubs/pax/bin/Debug/pax.exe") + " " + recv + "\"");
            try
            {
                using (MainForm form = Ide.Open(out project))
                {
                    // Probes before clicking, so a stub that cannot be reached fails here with a
                    // hint instead of further down.
                    Assert.True(Open(DevicePort), "PAX neodpovídá (LD_PRELOAD=libptyfix.so?)");
                    Ide.Field<ToolStripMenuItem>(form, "přeložitASpustitPřesPAXToolStripMenuItem").PerformClick();
                    // Polls up to 5 s for the stub to create recv, then waits 200 ms more before
                    // reading it.
                    for (int i = 0; i < 50 && !File.Exists(recv); i++) Thread.Sleep(100);
                    Thread.Sleep(200);
                    // The received file must match the built main.bin byte for byte.
                    Assert.Equal(File.ReadAllBytes(Globals.project.mainbinFile), File.ReadAllBytes(recv));
                }
            }
            finally
            {
                Stop(dev);
                File.Delete(recv);
            }
        }

        [Fact]
        public void SendsFailOnceTheDeviceIsGone()
        {
            using (MainForm form = Ide.Open(out string project))
                foreach (bool block in new[] { false, true })
                {
                    Process dev = Pty(DevicePort, "EXEC:\"mono " + Repo("stubs/pax/bin/Debug/pax.exe") + " /dev/null\"");
                    PAX.lastPort = DevicePort;
                    PAX pax = new PAX();
                    // Until keeps retrying open, pumping messages between tries, for at most 20 s.
                    Ide.Until(pax.open);   // the device answers once mono has started it
                    Stop(dev);
                    // After the device is stopped, the string send and the 300-byte block send
                    // must each return false.
                    Assert.False(block ? pax.send(new byte[300]) : pax.send("#L"));
                    pax.close();
                }
        }

        [Fact]
        public void PortWithoutPaxIsRefusedAndDialogCancels()
        {
            // The far end is a second bare pty, so the port exists but nothing answers on it.
            Process silent = Pty(SilentPort, "PTY,raw,echo=0");
            string project;
            try
            {
                using (MainForm form = Ide.Open(out project))
                {
                    Assert.True(File.Exists(SilentPort));
                    Assert.False(Open(SilentPort));
                    bool asked = false;
                    // Registered before the click, because the port dialog is modal and the click
                    // returns only after the dialog closes. The timer fires inside the dialog's
                    // message loop.
                    Ide.Answer<SerialForm>(f => { asked = true; f.CancelButton.PerformClick(); });
                    Ide.Field<ToolStripMenuItem>(form, "přeložitASpustitPřesPAXToolStripMenuItem").PerformClick();
                    // Shows that the refused port made the command offer the port dialog.
                    Assert.True(asked);
                }
            }
            finally
            {
                Stop(silent);
            }
        }
    }
}
