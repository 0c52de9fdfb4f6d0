/*
 * Assembles an 8080 source file with asw and then converts the result into a ROM image. Each
 * standard-error line of asw that starts with "> > >" is parsed into a source name, a line number
 * and a message, which is reported through addMessage as an error or a warning. p2bin then turns
 * the intermediate .p file in the temp folder into a .bin of the same base name in the output
 * folder.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace DevX85
{
    class ASCompiler : Compiler
    {
        public override bool Compile(string asmfile, string OutputhPath, string TempPath,string args)
        {
            if (!File.Exists(asmfile))
            {
                // A missing source is reported as an error with no source name and line -1, and
                // neither tool is run.
                addMessage(null, -1, asmfile + " neexistuje. Zkontrolujete nastavení projektu.", true);
                return false;
            }
            string fn = Path.GetFileName(asmfile);
            string tmpfile = Path.Combine(TempPath, Path.ChangeExtension(fn, ".p"));
            string finalfile = Path.Combine(OutputhPath, Path.ChangeExtension(fn, ".bin"));
            ProcessStartInfo si = new ProcessStartInfo();
            // Only the file name is passed, so the working directory and the include path are both
            // set to the source's folder; the caller's args come last.
            si.Arguments = "\"" + fn + "\" -g -L -o \"" + tmpfile + "\" -i \"" + Path.GetDirectoryName(asmfile) + "\" -cpu 8080 " + args;
            si.WorkingDirectory = Path.GetDirectoryName(asmfile);
            si.FileName = Globals.getToolsDir() + "asw.exe";
            si.RedirectStandardError = true;
            si.UseShellExecute = false;
            Process p = Process.Start(si);
            // The error stream is read to its end before WaitForExit, so asw cannot stall on a
            // full pipe.
            while (!p.StandardError.EndOfStream)
            {
                string line = p.StandardError.ReadLine();
                if (line == null)
                    break;
                if (line.StartsWith("> > >"))
                {
                    string s = line.Replace("\b", string.Empty).Replace("\u001B[K", string.Empty);
                    int end = s.IndexOf("):");
                    int ix = end == -1 ? -1 : s.LastIndexOf('(', end);
                    if (ix != -1)
                    {
                        // The source name runs from after the five-character marker up to the
                        // parenthesis before "):", so a name may hold parentheses itself; the
                        // number between them is the line.
                        string src = s.Substring(5, ix - 5);
                        int pos = int.Parse(s.Substring(ix + 1, end - ix - 1));
                        int error = s.IndexOf("error:");
                        int warning = s.IndexOf("warning:");
                        string text = "";
                        // A line with neither marker gets empty text and counts as a warning.
                        if (error != -1)
                            text = s.Substring(error + 6);
                        else if (warning != -1)
                            text = s.Substring(warning + 8);
                        addMessage(src, pos, text.Trim(), error != -1);
                    }
                }

            }
            p.WaitForExit();
            int exitCode = p.ExitCode;
            p.Dispose();
            // The ROM image is built only after a zero exit code, and the result is how p2bin
            // exited.
            if (exitCode == 0)     // Build rom
            {
                si = new ProcessStartInfo();
                // p2bin's output is not redirected, so none of its messages are collected.
                si.Arguments = "\"" + tmpfile + "\" \"" + finalfile + "\" -l 0 -r $-$  ";
                si.WorkingDirectory = Path.GetDirectoryName(asmfile);
                si.FileName = Globals.getToolsDir() + "p2bin.exe";
                using (p = Process.Start(si))
                {
                    p.WaitForExit();
                    return p.ExitCode == 0;
                }
            }
            return false;
        }

       
    }
}
