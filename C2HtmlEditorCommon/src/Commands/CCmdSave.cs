/*
 * Parameterless command with no data, marked as both ICmdBackground and ICmd.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
	public class CCmdSave : ICmdBackground, ICmd
	{
        public CCmdSave()
        {
        }
    }
}
