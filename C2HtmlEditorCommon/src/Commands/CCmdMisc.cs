/*
 * Command carrying the MiscCmd value it was built with; the value can be reassigned through Cmd.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
    public class CCmdMisc : ICmd
    {
        public MiscCmd Cmd
        {
            get;
            set;
        }
        public CCmdMisc(MiscCmd cmd)
        {
            Cmd = cmd;
        }
    }
}
