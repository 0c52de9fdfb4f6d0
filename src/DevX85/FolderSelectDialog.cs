using System;
using System.Windows.Forms;

namespace DevX85
{
    /// <summary>
    /// Folder picker on top of FolderBrowserDialog, with the file-dialog style members that
    /// Configurator uses.
    /// </summary>
    public class FolderSelectDialog
    {
        public string Title { get; set; }
        public string InitialDirectory { get; set; }
        public string FileName { get; set; }

        /// <summary>
        /// True when a folder was chosen; it is then in FileName. IntPtr.Zero means no owner.
        /// </summary>
        public bool ShowDialog(IntPtr hWndOwner)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.Description = Title;
                fbd.SelectedPath = InitialDirectory;
                fbd.ShowNewFolderButton = true;
                if (fbd.ShowDialog(hWndOwner == IntPtr.Zero ? null : Control.FromHandle(hWndOwner)) != DialogResult.OK) return false;
                FileName = fbd.SelectedPath;
                return true;
            }
        }
    }
}
