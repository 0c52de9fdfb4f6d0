using System;


namespace FastColoredTextBoxNS
{
    /// <summary>
    /// Comparing result
    /// </summary>
    public enum CompareResult { Hidden, Visible, VisibleAndSelected };


    /// <summary>
    /// Platform type.
    /// </summary>
    public enum Platform { X86, X64, Unknown };


    /// <summary>
    /// Visibility state of builded DocumentMap
    /// </summary>
    public enum VisibleState : byte { Visible, StartOfHiddenBlock, Hidden }


    /// <summary>
    /// Specifies how control's text wraps
    /// </summary>
    public enum WordWrapMode
    {
        /// <summary>
        /// Controls maximum word-wrap string width by width of control.
        /// </summary>
        WordWrapControlWidth,
        /// <summary>
        /// Controls maximum word-wrap string width by PreferredLineWidth property.
        /// </summary>
        WordWrapPreferredWidth,
        /// <summary>
        /// Does character wrap by width of control.
        /// </summary>
        CharWrapControlWidth,
        /// <summary>
        /// Does character wrap by PreferredLineWidth property.
        /// </summary>
        CharWrapPreferredWidth,
        /// <summary>
        /// Word wrap by custom wrap area (set WordWrapAreaStart, WordWrapAreaWidth and set WordWrap = true)
        /// </summary>
        Custom
    }


    /// <summary>
    /// Scroll direction
    /// </summary>
    [Flags]
    public enum ScrollDirection : ushort
    {
        /// <summary>
        /// None is the empty set. The other members are single bits, so Left | Up is 5 and Right |
        /// Down is 10.
        /// </summary>
        None = 0,
        /// <summary>
        /// Horizontal left
        /// </summary>
        Left = 1,
        /// <summary>
        /// Horizontal right
        /// </summary>
        Right = 2,
        /// <summary>
        /// Vertical up
        /// </summary>
        Up = 4,
        /// <summary>
        /// Vertical down
        /// </summary>
        Down = 8
    }


    /// <summary>
    /// Strategy of search of brackets to highlighting
    /// </summary>
    public enum BracketsHighlightStrategy
    {
        /// <summary>
        /// Highlights brackets, if caret was placed before of bracket (right)
        /// </summary>
        Strategy1,
        /// <summary>
        /// Highlights not only brackets, which are before of caret, but where is character before caret
        /// </summary>
        Strategy2
    }


    /// <summary>
    /// Strategy of search of end of folding block.
    /// </summary>
    public enum FindEndOfFoldingBlockStrategy
    {
        /// <summary>
        /// Strict search. End of folding block placed only before of closed bracket.
        /// </summary>
        Strategy1,
        /// <summary>
        /// Flexible search. End of folding block placed before of line with closed bracket.
        /// </summary>
        Strategy2
    }


    /// <summary>
    /// Border styles for the TextArea
    /// </summary>
    public enum TextAreaBorderType
    {
        /// <summary>
        /// Without border
        /// </summary>
        None,
        /// <summary>
        /// Single line dark border
        /// </summary>
        Single,
        /// <summary>
        /// 3D-border with shadow
        /// </summary>
        Shadow
    }


    /// <summary>
    /// Matches finding strategies
    /// </summary>
    public enum HighlightingRangeType
    {
        /// <summary>
        /// Match all changed area
        /// </summary>
        ChangedRange,
        /// <summary>
        /// Match only visible area of screen
        /// </summary>
        VisibleRange,
        /// <summary>
        /// Match all text
        /// </summary>
        AllTextRange
    }


    /// <summary>
    /// Streight marker style
    /// </summary>
    public enum IndentMarker
    {
        /// <summary>
        /// Not present
        /// </summary>
        None,
        /// <summary>
        /// Indent increased
        /// </summary>
        Increased,
        /// <summary>
        /// Indent decreased
        /// </summary>
        Decreased
    }
}
