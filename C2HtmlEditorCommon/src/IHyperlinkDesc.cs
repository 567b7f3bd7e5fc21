/*
 * Describes a hyperlink with fixed text and URL and an editable tooltip and color.
 */
using System;
using System.Drawing;

namespace C2HtmlEditor.Common 
{
    public interface IHyperlinkDesc 
    {
        String Text { get; }
        String Url { get; }
        String Toolip { get; set; }
        Color Color { get; set; }
    }
}
