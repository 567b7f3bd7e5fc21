/*
 * Extends ICmd with an integer ID that can be both read and written.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
    public interface ICmdValue: ICmd
    {
        int ID
        {
            get;
            set;
        }
    }
}
