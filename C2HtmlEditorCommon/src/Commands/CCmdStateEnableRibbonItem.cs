/*
 * Command pairing an EditorRibbonItems value with an enabled flag; both can be set after
 * construction.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
	public class CCmdStateEnableRibbonItem : ICmd
	{
		public EditorRibbonItems Item
		{
			get;
			set;
		}
		public bool Enabled
		{
			get;
			set;
		}
		public CCmdStateEnableRibbonItem(EditorRibbonItems item, bool enabled)
		{
			Item = item;
			Enabled = enabled;
		}
	}
}
