/*
 * Command carrying one of six conversion directions among HTML, RTF and plain text, set in the
 * constructor and changeable later through Type.
 */
using System;
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
	public class CCmdConvertSignatureTo : ICmd
	{
		public enum ConversionType
		{
			Html2Rtf,
			Html2PlainText,
			Rtf2Html,
			Rtf2PlainText,
			PlainText2Html,
			PlainText2Rtf
		}
		public ConversionType Type
		{
			get;
			set;
		}
		public CCmdConvertSignatureTo(ConversionType type)
		{
			Type = type;
		}
	}
}
