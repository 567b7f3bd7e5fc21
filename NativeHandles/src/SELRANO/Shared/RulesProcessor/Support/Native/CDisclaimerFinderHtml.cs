using System;
using System.Net;
using System.Text.RegularExpressions;

namespace SELRANO.Shared.RulesProcessor.Support.Native
{
	/// <summary>
	/// Native finder of a disclaimer in HTML, compared on the text: comments, scripts, styles and
	/// tags count as white space, entities are decoded, then both sides are folded as plain text.
	/// </summary>
	public struct CDisclaimerFinderHtml
	{
		public NativeObject m_header;

		private static readonly Regex m_regexMarkup = new Regex(@"<!--.*?-->|<(script|style)\b.*?</\1\s*>|<[^>]*>", RegexOptions.Singleline | RegexOptions.IgnoreCase);

		public static unsafe CDisclaimerFinderHtml* Create()
		{
			return (CDisclaimerFinderHtml*)NativeObject.Alloc(sizeof(CDisclaimerFinderHtml));
		}

		public bool Find(string strWhat, string strWhere)
		{
			return CDisclaimerFinderText.FindText(ToText(strWhat), ToText(strWhere));
		}

		private static string ToText(string strHtml)
		{
			return WebUtility.HtmlDecode(m_regexMarkup.Replace(strHtml ?? String.Empty, " "));
		}
	}
}
