/*
 * Alignment enums for images and for horizontal, vertical and paragraph placement.
 */
namespace C2HtmlEditor.Common
{
    /// <summary>
    /// Used by IPictureDesc.Align; the lower-case names mirror the HTML img align keywords.
    /// </summary>
    public enum EnumImageAlign
    {
        none,
        baseline,
        bottom,
        left,
        middle,
        right,
        texttop,
        top
    }
    public enum HorizontalAlign {Left, Center, Right};
    public enum VerticalAlign {None, Baseline, Bottom, Middle, Top}
    public enum ParagraphHorizontalAlign : int
    {
        Left, Center, Right, Justify
    }
}
