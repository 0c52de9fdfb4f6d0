/*
 * Holds application-wide constants and mutable static state. The constants cover file extensions,
 * project subfolder names and small integer image indices. The static fields hold the current
 * theme, the main form, the open project, the recently-used list and the debugger. The main form,
 * project and debugger start as null, and settingsChanged starts false.
 */
using dePMD85;
using System.IO;
using System.Windows.Forms;

namespace DevX85
{
    class Globals
    {
        public const string SETUP_TITLE = "Nastavení projektu";
        public const string GIT_TITLE = "GIT";

        public const string PROJECT_EXT = "p85";
        public const string ASMFILE_EXT = "asm";
        public const string TXTFILE_EXT = "txt";
        public const string GFXFILE_EXT = "gfx";
        public const string GOXFILE_EXT = "gox";
        public const string INCFILE_EXT = "inc";
        public const string NEWFILENAME = "file";

        public const string SRCFOLDER = "src";
        public const string TAPEFOLDER = "tape";
        public const string OUTFOLDER = "bin";
        public const string TMPFOLDER = "tmp";
        public const string SDFOLDER = "sd";

        public const string TOOLSFOLDER = "as";

        public const int maxMRUList = 20;

        public const int IMAGE_PROJECT = 0;
        public const int IMAGE_SETUP = 1;
        public const int IMAGE_FOLDER = 2;
        public const int IMAGE_ASMFILE = 3;
        public const int IMAGE_GFXFILE = 4;
        public const int IMAGE_TXTFILE = 5;
        public const int IMAGE_GIT = 6;
        /// <summary>
        /// IMAGE_UNKNOWNFILE equals IMAGE_FOLDER (2), IMAGE_GOXFILE equals IMAGE_GIT (6) and
        /// IMAGE_TAPE equals IMAGE_TXTFILE (5), so each of those pairs is indistinguishable by
        /// value.
        /// </summary>
        public const int IMAGE_UNKNOWNFILE = 2;
        public const int IMAGE_GOXFILE = 6;
        public const int IMAGE_TAPE = 5;

        public static Theme currentTheme = new Theme();

        public static MainForm mainform = null;
        public static Project85 project = null;
        /// <summary>
        /// Built during static initialization with the key "Dev85" and maxMRUList (20) as its
        /// second argument.
        /// </summary>
        public static MRUList mruList = new MRUList("Dev85", maxMRUList);

        public static bool settingsChanged = false;

        public static Debugger debugger = null;

        // verze toolchainu:
        public static bool fullVersion
        {
            // Hard-wired to true, so no caller can observe false here.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Joins the running executable's directory, TOOLSFOLDER and a trailing separator, so a
        /// tool file name can be appended directly; for an executable in folder App this yields
        /// App\as\ with a backslash separator.
        /// </summary>
        public static string getToolsDir()
        {
            return Path.GetDirectoryName(Application.ExecutablePath) + Path.DirectorySeparatorChar + TOOLSFOLDER + Path.DirectorySeparatorChar;
        }
    }
}
