/*
 * Command pairing an EditorRibbonItems value with a check flag; marked as both ICmdBackground and
 * ICmd.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
	public class CCmdStateCheckRibbonItem : ICmdBackground, ICmd
	{
		public EditorRibbonItems Item
		{
			get;
			set;
		}
		public bool Check
		{
			get;
			set;
		}
		public CCmdStateCheckRibbonItem(EditorRibbonItems item, bool check)
		{
			Item = item;
			Check = check;
		}
	}
}
