/*
 * Command carrying a string Name fixed at construction; the value is stored as given, null
 * included.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
	public class CCmdSwitchToTab : ICmd
	{
        public string Name
        {
            get;
            private set;
        }
		public CCmdSwitchToTab(string name)
		{
			Name = name;
		}
	}
}
