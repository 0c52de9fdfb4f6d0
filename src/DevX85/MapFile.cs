using System;
using System.Collections.Generic;
using System.IO;

namespace DevX85
{
    /// <summary>
    /// Address ↔ source line map read from the assembler's .map files ("File name" followed by
    /// "line:hexaddress" entries). File names resolve against the project's source folder; lines
    /// are 1-based and -1 means unknown.
    /// </summary>
    class MapFile
    {
        private Dictionary<string, int> addresses = new Dictionary<string, int>(StringComparer.CurrentCultureIgnoreCase);
        private Dictionary<int, KeyValuePair<string, int>> sources = new Dictionary<int, KeyValuePair<string, int>>();

        /// <summary>
        /// Adds the entries of a map file to those already read; a missing file adds nothing.
        /// </summary>
        public void open(string path)
        {
            if (!File.Exists(path)) return;
            string file = null;
            foreach (string row in File.ReadAllLines(path))
            {
                if (row.StartsWith("File "))
                {
                    file = Path.GetFullPath(Path.Combine(Globals.project.SourcePath, row.Substring(5).Trim()));
                    continue;
                }
                if (file == null) continue;
                foreach (string entry in row.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] p = entry.Split(':');
                    int line, adr;
                    if (p.Length != 2 || !int.TryParse(p[0], out line)) continue;
                    adr = Convert.ToInt32(p[1], 16);
                    if (!addresses.ContainsKey(key(file, line))) addresses[key(file, line)] = adr;
                    if (!sources.ContainsKey(adr)) sources[adr] = new KeyValuePair<string, int>(file, line);
                }
            }
        }

        private static string key(string filename, int line)
        {
            return Path.GetFullPath(filename) + "|" + line;
        }

        public int getAddress(string filename, int line)
        {
            int adr;
            return addresses.TryGetValue(key(filename, line), out adr) ? adr : -1;
        }

        public void getSource(int address, out string filename, out int line)
        {
            KeyValuePair<string, int> s;
            bool found = sources.TryGetValue(address & 0xffff, out s);
            filename = found ? s.Key : null;
            line = found ? s.Value : -1;
        }
    }
}
