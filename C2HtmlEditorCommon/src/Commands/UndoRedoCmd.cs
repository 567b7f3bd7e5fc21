/*
 * Lists the two history commands, Undo and Redo.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
    public enum UndoRedoCmd
    {
        Undo,
        Redo
    }
}
