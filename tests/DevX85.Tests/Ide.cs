using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DevX85.Tests
{
    /// <summary>
    /// The IDE as Program.Main starts it, driven through its own handlers as a user drives it.
    /// </summary>
    static class Ide
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        static readonly string output = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// The IDE finds as/ and templates/ beside Application.ExecutablePath, which under dotnet test
        /// is the test host's; they are laid there as the build lays them beside DevX85.exe.
        /// </summary>
        static Ide()
        {
            string host = Path.GetDirectoryName(Application.ExecutablePath);
            if (!string.Equals(Path.GetFullPath(host).TrimEnd('/'), Path.GetFullPath(output).TrimEnd('/')))
                foreach (string d in new[] { "as", "templates" }) Copy(Path.Combine(output, d), Path.Combine(host, d));
        }

        public static MainForm Start()
        {
            MainForm f = new MainForm();
            f.Show();
            return f;
        }

        /// <summary>The IDE with a fresh copy of the template project opened; returns the project file.</summary>
        public static MainForm Open(out string project)
        {
            project = NewProject();
            MainForm f = Start();
            f.openProject(project);
            return f;
        }

        /// <summary>A fresh copy of the template project, in a folder whose name has a space; returns its project file.</summary>
        public static string NewProject()
        {
            string dir = Path.Combine(Path.GetTempPath(), "devx85 " + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(output, "templates", "Program"), dir);
            return Path.Combine(dir, "Program.x85");
        }

        public static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        /// <summary>Lets the IDE run its messages until done holds (20 s at the most).</summary>
        public static void Until(Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(sw.ElapsedMilliseconds < 20000, "čas vypršel");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Answers the next window of type T (a modal dialog) once it is open.</summary>
        public static void Answer<T>(Action<T> answer) where T : Form
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f is T && f.Modal && f.Visible)
                    {
                        t.Stop();
                        answer((T)f);
                        return;
                    }
            };
            t.Start();
        }
    }
}
