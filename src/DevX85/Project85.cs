using System.IO;
using System.Xml.Serialization;

namespace DevX85
{
    /// <summary>
    /// Projekt (.x85 / .p85): nastavení uložená jako XML; cesty se odvozují od umístění souboru.
    /// </summary>
    public class Project85
    {
        /// <summary>
        /// Values are stored in the XML by name, and SetupForm pairs them with display names by
        /// position. Renaming breaks stored files; reordering breaks the display names.
        /// </summary>
        public enum pmdVer { PMD1, PMD2, PMD2A, PMD3, X85 }
        public enum colorMode { colorBlink, colorGrayscale, colorColored, colorColorace }
        public enum joystickMode { none, gpioA, gpioB }
        public enum runCfg { NORMAL, AUTORUN, TAPEINSERT, TAPELOAD, ROMINSERT }

        /// <summary>
        /// XmlSerializer keeps these initial values for elements missing from the file.
        /// </summary>
        public string MainASMFile { get; set; } = "";
        public string ExRom { get; set; } = "";
        public string LoaderASMFile { get; set; } = "";
        public string LogoFile { get; set; } = "";
        public string Monitor { get; set; } = "";
        public bool CreateMainInc { get; set; }
        public string TapeName { get; set; } = "";
        public int TapeNumber { get; set; }
        public bool CreatePmd { get; set; }
        public bool CreateTape { get; set; }
        public pmdVer PMDVersion { get; set; } = pmdVer.PMD2A;
        public colorMode Colormode { get; set; } = colorMode.colorColored;
        public bool Boost { get; set; }
        public bool Mouse { get; set; }
        public bool MIF85 { get; set; }
        public bool PMD32 { get; set; }
        public joystickMode Joystick { get; set; }
        public runCfg RunConfig { get; set; }
        public string CmdLineArg { get; set; } = "";
        public int Baudrate { get; set; } = 9600;

        /// <summary>
        /// Not stored: these are derived from where the project file lies, so a moved project
        /// folder still resolves.
        /// </summary>
        [XmlIgnore] public string FileName { get; set; }
        [XmlIgnore] public string ProjectPath { get; set; }
        [XmlIgnore] public string SourcePath { get { return Path.Combine(ProjectPath, Globals.SRCFOLDER); } }
        [XmlIgnore] public string OutputPath { get { return Globals.OUTFOLDER; } }
        /// <summary>
        /// For example, MainASMFile "game.asm" gives "game.bin" inside the output folder under
        /// ProjectPath.
        /// </summary>
        [XmlIgnore] public string mainbinFile { get { return Path.Combine(ProjectPath, OutputPath, Path.ChangeExtension(MainASMFile, ".bin")); } }
        [XmlIgnore] public string MapFilePath { get { return Path.Combine(ProjectPath, Globals.TMPFOLDER, Path.ChangeExtension(MainASMFile, ".map")); } }
        /// <summary>
        /// This is plain concatenation: getToolsDir() must end with a separator, and Monitor is a
        /// name without ".map".
        /// </summary>
        [XmlIgnore] public string MonitorMapFilePath { get { return Globals.getToolsDir() + Monitor + ".map"; } }
        [XmlIgnore] public bool Gitted { get { return Directory.Exists(Path.Combine(ProjectPath, ".git")); } }

        public static Project85 LoadFromFile(string fileName)
        {
            Project85 p;
            using (StreamReader r = new StreamReader(fileName))
            {
                p = (Project85)new XmlSerializer(typeof(Project85)).Deserialize(r);
            }
            // FileName holds only the name and ProjectPath the absolute folder; Save joins them
            // again.
            p.FileName = Path.GetFileName(fileName);
            p.ProjectPath = Path.GetDirectoryName(Path.GetFullPath(fileName));
            return p;
        }

        public void Save()
        {
            // Requires ProjectPath and FileName, which LoadFromFile sets. An existing file is
            // overwritten.
            using (StreamWriter w = new StreamWriter(Path.Combine(ProjectPath, FileName)))
            {
                new XmlSerializer(typeof(Project85)).Serialize(w, this);
            }
        }
    }
}
