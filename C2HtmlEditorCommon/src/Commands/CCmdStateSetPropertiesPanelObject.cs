/*
 * Command carrying one ISelectedObjectDesc, fixed at construction by a private setter.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
	public class CCmdStateSetPropertiesPanelObject : ICmd
	{
		public ISelectedObjectDesc SelectedObject
		{
			get;
			private set;
		}
		public CCmdStateSetPropertiesPanelObject(ISelectedObjectDesc selectedObject)
		{
			SelectedObject = selectedObject;
		}
	}
}
