/*
 * Command object carrying the ClipboardCmd value it was built with; it has no behaviour of its
 * own.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
    public class CCmdClipboard : ICmd
    {
        public ClipboardCmd Cmd
        {
            get;
            set;
        }
        public CCmdClipboard(ClipboardCmd cmd)
        {
            Cmd = cmd;
        }
    };
}
