/*
 * Parameterless command with no data; its type alone identifies the request.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
	public class CCmdNew : ICmd
	{
		public CCmdNew()
		{
		}
	}
}
