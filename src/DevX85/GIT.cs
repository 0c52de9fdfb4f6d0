using System;
using System.Diagnostics;
using System.Text;

namespace DevX85
{
    /// <summary>
    /// Runs the git found on PATH in the folder of the open project.
    /// </summary>
    public static class GIT
    {
        // Založí repozitář ve složce projektu; Project85.Gitted pak vrací true.
        public static void git_init()
        {
            run("init");
        }

        /// <summary>
        /// Runs "git args" in Globals.project.ProjectPath, waits for it to end and returns its
        /// standard output followed by its error output. A git that cannot be started yields the
        /// exception message instead.
        /// </summary>
        public static string run(string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("git", args);
            psi.WorkingDirectory = Globals.project.ProjectPath;
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.StandardOutputEncoding = Encoding.UTF8;
            psi.StandardErrorEncoding = Encoding.UTF8;
            try
            {
                using (Process p = Process.Start(psi))
                {
                    // The error stream is read asynchronously so that neither pipe can fill up and
                    // block git.
                    var err = p.StandardError.ReadToEndAsync();
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    return output + err.Result;
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
    }
}
