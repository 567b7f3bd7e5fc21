/*
 * Lists two miscellaneous commands, SelectAll and DeleteTxField.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
    public enum MiscCmd
    {
        SelectAll,
        DeleteTxField
    }
}
