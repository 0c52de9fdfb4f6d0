using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace DevX85
{
    /// <summary>
    /// Naposledy otevřené projekty v HKCU\Software\&lt;key&gt;, nejnovější první, bez duplicit.
    /// </summary>
    public class MRUList
    {
        private readonly string key;
        private readonly int maxEntries;
        private readonly List<string> files;

        public MRUList(string key, int maxEntries)
        {
            this.key = @"Software\" + key;
            this.maxEntries = maxEntries;
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(this.key))
            {
                // A missing key, or an MRU value that is not a string list, gives an empty list.
                files = new List<string>((k != null ? k.GetValue("MRU") as string[] : null) ?? new string[0]);
            }
        }

        public IEnumerable<FileInfo> FileInfos
        {
            get { return files.Select(f => new FileInfo(f)).ToList(); }
        }

        public void AddFile(string fileName)
        {
            // Paths are kept in full and compared ignoring case, so one project reached by
            // different spellings appears only once.
            string full = Path.GetFullPath(fileName);
            files.RemoveAll(f => string.Equals(f, full, StringComparison.OrdinalIgnoreCase));
            files.Insert(0, full);
            // Trimming after the insert drops the oldest entries: with maxEntries 5, a sixth file
            // removes the last one.
            if (files.Count > maxEntries) files.RemoveRange(maxEntries, files.Count - maxEntries);
            save();
        }

        public void RemoveFile(string fileName)
        {
            string full = Path.GetFullPath(fileName);
            files.RemoveAll(f => string.Equals(f, full, StringComparison.OrdinalIgnoreCase));
            save();
        }

        private void save()
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
            {
                // Every change rewrites the whole list as one multi-string value.
                k.SetValue("MRU", files.ToArray(), RegistryValueKind.MultiString);
            }
        }
    }
}
