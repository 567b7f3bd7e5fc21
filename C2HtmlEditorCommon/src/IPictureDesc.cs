/*
 * Describes a picture's attributes: a fixed URL; an editable tooltip, hyperlink, border, spacing
 * and alignment; and a width and height that each pair a string with a bool flag.
 */
using System.Collections.Generic;

namespace C2HtmlEditor.Common
{
    public interface IPictureDesc
    {
        string Url { get; }
        string Tooltip  { get; set; }
        string Hyperlink  { get; set; }
        string Border  { get; set; }
        string VSpace { get; set; }
        string HSpace { get; set; }
        EnumImageAlign Align { get; set; }
        KeyValuePair<string, bool> Width { get; set; }
        KeyValuePair<string, bool> Height { get; set; }
    }
}
