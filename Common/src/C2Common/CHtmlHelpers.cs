using System;
using System.IO;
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
		private static Regex m_regexImageSource = new Regex(@"(?<head><img\b[^>]*?\bsrc\s*=\s*)(?:(?<quote>[""'])(?<src>.*?)\k<quote>|(?<src>[^""'\s>]*))", RegexOptions.IgnoreCase);
		private static Regex m_regexWebImage = new Regex(@"<img\b[^>]*?\bsrc\s*=\s*[""']?(https?|ftp):[^>]*>", RegexOptions.IgnoreCase);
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

		/// <summary>
		/// Removes the pictures whose source is a web address (http, https or ftp); what remains
		/// takes its pictures from files or data: URIs.
		/// </summary>
		public static string RemoveWebImage(string strHtml)
		{
			return m_regexWebImage.Replace(strHtml ?? string.Empty, string.Empty);
		}

		/// <summary>
		/// Makes each relative picture source absolute against strBaseUrl (the address of the
		/// document, so a relative source is taken from its folder); a file comes out as a local
		/// path. Absolute sources and data: URIs stay as they are.
		/// </summary>
		public static string ReplaceImagesPathToAbsolute(string strHtml, string strBaseUrl)
		{
			Uri baseUri = new Uri(strBaseUrl);
			return m_regexImageSource.Replace(strHtml ?? string.Empty, delegate(Match match)
			{
				string strSource = match.Groups["src"].Value;
				Uri uri;
				if (strSource.Length == 0 || Path.IsPathRooted(strSource) || Uri.TryCreate(strSource, UriKind.Absolute, out uri))
					return match.Value;

				uri = new Uri(baseUri, strSource);
				string strQuote = match.Groups["quote"].Value;
				return match.Groups["head"].Value + strQuote + (uri.IsFile ? uri.LocalPath : uri.AbsoluteUri) + strQuote;
			});
		}
	}
}
