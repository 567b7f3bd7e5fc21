using System;
using System.Text;
using System.Text.RegularExpressions;

namespace C2Common
{
	/// <summary>
	/// Helpers for HTML text handled as a string.
	/// </summary>
	public static class CHtmlHelpers
	{
		private static Regex m_regexBody = new Regex(@"<body\b[^>]*>(?<body>.*?)(</body\s*>|$)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static Regex m_regexPlaceholderTag = new Regex(@"^<\s*span\b(?=[^>]*\balt\s*=)(?=[^>]*\bclass\s*=\s*[""']?placeholder\b)", RegexOptions.IgnoreCase);

		/// <summary>
		/// Writes every character outside ASCII as a numeric entity, hexadecimal ("&amp;#xe9;") or
		/// decimal ("&amp;#233;"); markup and ASCII text stay as they are.
		/// </summary>
		public static string EncodeHtmlEntities(string strHtml, bool bHex)
		{
			if (string.IsNullOrEmpty(strHtml))
				return strHtml;

			StringBuilder sb = new StringBuilder(strHtml.Length);
			for (int i = 0; i < strHtml.Length; i++)
			{
				char c = strHtml[i];
				if (c < 128)
				{
					sb.Append(c);
					continue;
				}
				int iCodePoint = char.ConvertToUtf32(strHtml, i);
				if (char.IsHighSurrogate(c))
					i++;
				sb.Append(bHex ? string.Format("&#x{0:x};", iCodePoint) : string.Format("&#{0};", iCodePoint));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Returns what stands between the body tags, or the whole text when it has no body.
		/// </summary>
		public static string ExtractHtmlBody(string strHtml)
		{
			return ExtractHtmlBody(strHtml, true);
		}

		/// <summary>
		/// Returns what stands between the body tags (to the end when the closing tag is missing).
		/// A text without a body tag is returned whole when bWholeTextIfNoBody is set, otherwise
		/// an empty string is.
		/// </summary>
		public static string ExtractHtmlBody(string strHtml, bool bWholeTextIfNoBody)
		{
			Match match = m_regexBody.Match(strHtml ?? string.Empty);
			if (match.Success)
				return match.Groups["body"].Value;
			return bWholeTextIfNoBody ? strHtml : string.Empty;
		}

		/// <summary>
		/// Finds the first tag of the given name ("p", or "/body" for a closing tag), ignoring
		/// case; the group's Index is where its '&lt;' stands. Returns null when there is none.
		/// </summary>
		public static Group FindHtmlTag(string strTagName, string strHtml)
		{
			Regex regex = new Regex(@"<\s*" + Regex.Escape(strTagName) + @"\b[^>]*>", RegexOptions.IgnoreCase);
			Match match = regex.Match(strHtml ?? string.Empty);
			return match.Success ? match.Groups[0] : null;
		}

		/// <summary>
		/// Tells whether an opening tag is the span the editor writes for a placeholder: a span of
		/// class "placeholder" whose alt attribute carries the placeholder's blob.
		/// </summary>
		public static bool IsPlaceholderTag(string strTag)
		{
			return m_regexPlaceholderTag.IsMatch(strTag ?? string.Empty);
		}
	}
}
