/*
 * Lists the clipboard operations a command can request: copy, cut and paste.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
    public enum ClipboardCmd
    {
        Copy,
        Cut,
        Paste
    }
}
