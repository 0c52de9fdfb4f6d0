using System.Collections.Generic;

namespace DevX85
{
    /// <summary>
    /// Base of the assembler drivers. Compile fills ErrorList with the messages of one run.
    /// </summary>
    abstract class Compiler
    {
        public List<CompilerMessage> ErrorList = new List<CompilerMessage>();

        public abstract bool Compile(string asmfile, string OutputhPath, string TempPath, string args);

        /// <summary>
        /// filename is relative to the project's source folder or null; line is 1-based, -1 = none.
        /// </summary>
        protected void addMessage(string filename, int line, string text, bool isError)
        {
            ErrorList.Add(new CompilerMessage(filename, line, text, isError));
        }
    }

    /// <summary>
    /// One line of the message list. ToString is what the list draws, e.g. "main.asm(12): chyba: …".
    /// </summary>
    public class CompilerMessage
    {
        public bool isError;
        public string Filename;
        public int LineNumber;
        public string Text;

        public CompilerMessage(string text, bool isError) : this(null, -1, text, isError) { }

        public CompilerMessage(string filename, int line, string text, bool isError)
        {
            Filename = filename;
            LineNumber = line;
            Text = text;
            this.isError = isError;
        }

        public override string ToString()
        {
            if (Filename == null) return Text;
            return Filename + (LineNumber > 0 ? "(" + LineNumber + ")" : "") + (isError ? ": chyba: " : ": varování: ") + Text;
        }
    }
}
