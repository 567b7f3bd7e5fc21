/*
 * Supplies the image a placeholder shows in a context menu.
 */
using System.Drawing;

namespace C2HtmlEditor.Common
{
    public interface IPlaceholderDescPresentation
    {
        Image ContextMenuImage { get; }
    }
}
