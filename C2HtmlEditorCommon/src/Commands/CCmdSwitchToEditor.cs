/*
 * Command carrying one of four EditorType values (HTML, RTF, PlainText or Library), fixed at
 * construction.
 */
using System;
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
	public class CCmdSwitchToEditor : ICmd
	{
		public enum EditorType
		{
			HTML,
			RTF,
			PlainText,
			Library
		};
		public EditorType Type
		{
			get;
			private set;
		}
		public CCmdSwitchToEditor(EditorType type)
		{
			Type = type;
		}
	}
}
