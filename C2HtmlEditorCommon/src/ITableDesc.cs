/*
 * Describes a table: read-only column and row counts plus editable alignment, spacing, padding,
 * size, border and background settings.
 */
using System.Collections.Generic;
using System.Drawing;

namespace C2HtmlEditor.Common
{
    public interface ITableDesc
    {
        /// <summary>
        /// The counts have no setters, so a table's dimensions can't change through this interface.
        /// </summary>
        int Cols { get; }
        int Rows { get; }
        string Align { get; set; }
        string CellSpacing { get; set; }
        string CellPadding { get; set; }
        KeyValuePair<string, bool> Width { get; set; }
        KeyValuePair<string, bool> Height { get; set; }
        string BorderSize { get; set; }
        Color BorderColor { get; set; }
        Color BackgroundColor { get; set; }
        string BackgroundPicturePath { get; set; }

    }
}
