/*
 * Command carrying the UndoRedoCmd value it was built with; the value can be reassigned through
 * Cmd.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
    public class CCmdUndoRedo : ICmd
    {
        public UndoRedoCmd Cmd
        {
            get;
            set;
        }
        public CCmdUndoRedo(UndoRedoCmd cmd)
        {
            Cmd = cmd;
        }
    }
}
