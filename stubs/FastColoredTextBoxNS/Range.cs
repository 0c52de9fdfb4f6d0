// Stand-in for the FastColoredTextBox editor library (modified build used by DevX85): places, ranges, lines, bookmarks, styles, event args.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;

namespace FastColoredTextBoxNS
{
    /// <summary>A position in the text: character index within a line and line index.</summary>
    public struct Place
    {
        public int iChar;
        public int iLine;

        public Place(int iChar, int iLine) { this.iChar = iChar; this.iLine = iLine; }

        internal int CompareTo(Place p) { return iLine != p.iLine ? iLine.CompareTo(p.iLine) : iChar.CompareTo(p.iChar); }
    }

    /// <summary>A span of text between two places. For the selection, Start is the caret and End the anchor.</summary>
    public class Range
    {
        readonly FastColoredTextBox tb;
        internal Place start, end;

        internal Range(FastColoredTextBox tb, Place start, Place end) { this.tb = tb; this.start = start; this.end = end; }

        /// <summary>Setting Start collapses the range to that place.</summary>
        public Place Start
        {
            get { return start; }
            set { start = end = tb.Clamp(value); if (this == tb.Selection) tb.SelectionMoved(); }
        }

        internal Place Min { get { return start.CompareTo(end) <= 0 ? start : end; } }
        internal Place Max { get { return start.CompareTo(end) <= 0 ? end : start; } }
        internal bool IsEmpty { get { return start.CompareTo(end) == 0; } }

        public string Text
        {
            get
            {
                Place a = Min, b = Max;
                var sb = new StringBuilder();
                for (int i = a.iLine; i <= b.iLine; i++)
                {
                    string s = tb.lines[i].Text;
                    int from = i == a.iLine ? a.iChar : 0, to = i == b.iLine ? b.iChar : s.Length;
                    sb.Append(s, from, to - from);
                    if (i < b.iLine) sb.Append('\n');
                }
                return sb.ToString();
            }
        }

        /// <summary>Grows from Start to the run of characters on its line that each match the pattern.</summary>
        public Range GetFragment(string allowedSymbolsPattern)
        {
            var re = new Regex(allowedSymbolsPattern);
            string s = tb.lines[start.iLine].Text;
            int a = Math.Min(start.iChar, s.Length), b = a;
            while (a > 0 && re.IsMatch(s[a - 1].ToString())) a--;
            while (b < s.Length && re.IsMatch(s[b].ToString())) b++;
            return new Range(tb, new Place(a, start.iLine), new Place(b, start.iLine));
        }

        /// <summary>Sets the style on every match within the range (or on its group "range"); a character keeps the first style set on it.</summary>
        public void SetStyle(Style style, string regexPattern, RegexOptions options = RegexOptions.None)
        {
            int si = tb.stylesBuffer.IndexOf(style);
            if (si < 0) { tb.stylesBuffer.Add(style); }
            Place a = Min;
            string text = Text;
            foreach (Match m in Regex.Matches(text, regexPattern, options))
            {
                Group g = m.Groups["range"].Success ? m.Groups["range"] : (Group)m;
                int line = a.iLine, ch = a.iChar;
                for (int k = 0; k < g.Index + g.Length; k++)
                {
                    if (k >= g.Index && ch < tb.lines[line].St.Length && tb.lines[line].St[ch] == null) tb.lines[line].St[ch] = style;
                    if (text[k] == '\n') { line++; ch = 0; } else ch++;
                }
            }
        }

        public void ClearStyle(params Style[] styles)
        {
            ForEachChar(st => Array.IndexOf(styles, st) >= 0);
        }

        public void ClearStyle(StyleIndex styleIndex)
        {
            ForEachChar(st => styleIndex == StyleIndex.All || ((int)styleIndex & (1 << tb.stylesBuffer.IndexOf(st))) != 0);
        }

        void ForEachChar(Func<Style, bool> clear)
        {
            Place a = Min, b = Max;
            for (int i = a.iLine; i <= b.iLine; i++)
            {
                Style[] st = tb.lines[i].St;
                int to = i == b.iLine ? Math.Min(b.iChar, st.Length) : st.Length;
                for (int c = i == a.iLine ? a.iChar : 0; c < to; c++)
                    if (st[c] != null && clear(st[c])) st[c] = null;
            }
            tb.Invalidate();
        }
    }

    /// <summary>One line of text with the style of each character.</summary>
    public class Line
    {
        internal string Text;
        internal Style[] St;

        /// <summary>Fills the line's background when not null (the debugger's current line).</summary>
        public Brush BackgroundBrush { get; set; }

        internal Line(string text) { Set(text, new Style[text.Length]); }
        internal void Set(string text, Style[] st) { Text = text; St = st; }
    }

    public class Bookmark
    {
        public string Name { get; set; }
        public int LineIndex { get; set; }
    }

    /// <summary>Bookmarks (breakpoints) of the control; each follows its line when lines are inserted or removed above it.</summary>
    public class Bookmarks : IEnumerable<Bookmark>
    {
        readonly FastColoredTextBox tb;
        readonly List<Bookmark> list = new List<Bookmark>();

        internal Bookmarks(FastColoredTextBox tb) { this.tb = tb; }

        public bool Contains(int lineIndex) { return list.Exists(b => b.LineIndex == lineIndex); }

        public bool Remove(int lineIndex)
        {
            bool r = list.RemoveAll(b => b.LineIndex == lineIndex) > 0;
            tb.Invalidate();
            return r;
        }

        public void Add(int lineIndex, string bookmarkName)
        {
            if (!Contains(lineIndex)) list.Add(new Bookmark { LineIndex = lineIndex, Name = bookmarkName });
            tb.Invalidate();
        }

        /// <summary>Lines line+1..line+removed were joined into line, then added lines were inserted after it.</summary>
        internal void Shift(int line, int removed, int added, bool atLineStart)
        {
            list.RemoveAll(b => b.LineIndex > line && b.LineIndex <= line + removed);
            foreach (var b in list)
                if (b.LineIndex > line || (atLineStart && b.LineIndex == line)) b.LineIndex += added - removed;
            list.RemoveAll(b => b.LineIndex >= tb.lines.Count);
        }

        public IEnumerator<Bookmark> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public abstract class Style
    {
    }

    public class TextStyle : Style
    {
        public Brush ForeBrush;
        public Brush BackgroundBrush;
        public FontStyle FontStyle;

        public TextStyle(Brush foreBrush, Brush backgroundBrush, FontStyle fontStyle)
        {
            ForeBrush = foreBrush; BackgroundBrush = backgroundBrush; FontStyle = fontStyle;
        }
    }

    /// <summary>Bit i stands for the i-th style in the control's styles buffer.</summary>
    [Flags]
    public enum StyleIndex : ushort { None = 0, All = 0xffff }

    public enum FCTBAction { NavigateBackward, NavigateForward }

    public class ServiceColors
    {
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Range changedRange) { ChangedRange = changedRange; }
        public Range ChangedRange { get; set; }
    }

    public class ToolTipNeededEventArgs : EventArgs
    {
        public ToolTipNeededEventArgs(Place place, string hoveredWord) { Place = place; HoveredWord = hoveredWord; }
        public Place Place { get; private set; }
        public string HoveredWord { get; set; }
        public string ToolTipTitle { get; set; }
        public string ToolTipText { get; set; }
    }
}
