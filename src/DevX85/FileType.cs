using System;
using System.Collections.Generic;
using System.IO;

namespace DevX85
{
    /// <summary>
    /// Druh souboru projektu: popis v menu, přípona, ikona ve stromu a editor, který ho otevře.
    /// </summary>
    public class FileType
    {
        /// <summary>
        /// The asm, inc and txt types share the assembler editor. Extensions are stored without the
        /// leading dot.
        /// </summary>
        public static List<FileType> fileTypes = new List<FileType>
        {
            new FileType("Zdrojový text (asm)", Globals.ASMFILE_EXT, Globals.IMAGE_ASMFILE, () => new AsmEditor()),
            new FileType("Vkládaný soubor (inc)", Globals.INCFILE_EXT, Globals.IMAGE_ASMFILE, () => new AsmEditor()),
            new FileType("Textový soubor (txt)", Globals.TXTFILE_EXT, Globals.IMAGE_TXTFILE, () => new AsmEditor()),
            new FileType("Grafika a sprity (gfx)", Globals.GFXFILE_EXT, Globals.IMAGE_GFXFILE, () => new GfxEditor()),
        };

        private readonly string descriptor;
        private readonly string extension;
        private readonly int imageIndex;
        private readonly Func<FormEditor> editor;

        private FileType(string descriptor, string extension, int imageIndex, Func<FormEditor> editor)
        {
            this.descriptor = descriptor;
            this.extension = extension;
            this.imageIndex = imageIndex;
            this.editor = editor;
        }

        /// <summary>
        /// Podle přípony bez ohledu na velikost písmen; null = neznámý druh.
        /// </summary>
        public static FileType find(string filename)
        {
            // Path.GetExtension keeps the dot: "Main.ASM" gives ".ASM", which is trimmed to "ASM"
            // and matches "asm". A name without an extension gives no match.
            string ext = Path.GetExtension(filename).TrimStart('.');
            return fileTypes.Find(ft => string.Equals(ft.extension, ext, StringComparison.OrdinalIgnoreCase));
        }

        public string getFileDescriptor() { return descriptor; }
        public int getImageIndex() { return imageIndex; }
        public string getFileExtension() { return extension; }
        /// <summary>
        /// Each call creates a new editor instance.
        /// </summary>
        public FormEditor getFileEditor() { return editor(); }
    }
}
