using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using C2Common;
using Common;
using ER.Shared.Placeholders.Utils;

namespace ER.Shared.RulesProcessor.Parser
{
	/// <summary>
	/// Prepares an HTML template: replaces its placeholder spans by the fields' values, and points
	/// its pictures at their files (resolved against the template's base path) or, when a content
	/// images container is given, at content ids of pictures attached to the message.
	/// </summary>
	public class CParserHtml
	{
		private static Regex m_regexSpan = new Regex(@"<\s*(?<close>/)?\s*span\b[^>]*>", RegexOptions.IgnoreCase);
		private static Regex m_regexBlob = new Regex(@"alt=[""']?(?<blob>[^""'\s]*)['""]?", RegexOptions.IgnoreCase);
		internal static Regex m_regexImage = new Regex(@"(?<pre><img\b[^>]*?\bsrc\s*=\s*)(?<q>[""'])(?<src>[^""']*)\k<q>", RegexOptions.IgnoreCase);

		private string m_strHtmlBaseUrl;
		private CContentImagesContainer m_contentImages;

		/// <summary>
		/// strHtmlBaseUrl is the template's file (or folder); contentImages may be null.
		/// </summary>
		public CParserHtml(string strHtmlBaseUrl, CContentImagesContainer contentImages)
		{
			m_strHtmlBaseUrl = strHtmlBaseUrl;
			m_contentImages = contentImages;
			ReplacePlaceholders = true;
			ProcessImages = true;
		}

		public bool ReplacePlaceholders { get; set; }

		public bool ProcessImages { get; set; }

		/// <summary>
		/// Used instead of a CPlaceholderValueCalculator over the parser's params when set.
		/// </summary>
		public IPlaceholderValueCalculator CustomPlaceholdersCalculator { get; set; }

		public string Result { get; private set; }

		public void Proceed(string strHtml, CParserParams sParams)
		{
			Result = strHtml ?? string.Empty;

			if (ReplacePlaceholders)
			{
				Result = ReplacePlaceholderSpans(Result, CustomPlaceholdersCalculator ?? new CPlaceholderValueCalculator(sParams));
			}

			if (ProcessImages)
			{
				Result = m_regexImage.Replace(Result, delegate(Match match)
				{
					return match.Groups["pre"].Value + match.Groups["q"].Value + ProcessImage(match.Groups["src"].Value) + match.Groups["q"].Value;
				});
			}
		}

		/// <summary>
		/// Each placeholder span, up to its own closing tag, gives way to its field's value.
		/// </summary>
		private string ReplacePlaceholderSpans(string strHtml, IPlaceholderValueCalculator calculator)
		{
			StringBuilder sb = new StringBuilder();
			int iPos = 0;
			Match match = m_regexSpan.Match(strHtml);
			while (match.Success)
			{
				if (match.Groups["close"].Success || !CHtmlHelpers.IsPlaceholderTag(match.Value))
				{
					match = match.NextMatch();
					continue;
				}

				// find the closing peer, counting the spans opened inside
				Match end = match.NextMatch();
				for (int iDepth = 0; end.Success; end = end.NextMatch())
				{
					if (!end.Groups["close"].Success)
						iDepth++;
					else if (iDepth-- == 0)
						break;
				}
				if (!end.Success)
					break;

				sb.Append(strHtml, iPos, match.Index - iPos);
				sb.Append(GetValueHtml(match.Value, calculator));
				iPos = end.Index + end.Length;
				match = m_regexSpan.Match(strHtml, iPos);
			}
			sb.Append(strHtml, iPos, strHtml.Length - iPos);
			return sb.ToString();
		}

		private string GetValueHtml(string strSpanTag, IPlaceholderValueCalculator calculator)
		{
			IPlaceholderDesc placeholder = CPlaceholderHelper.PlaceholderFromBlob(m_regexBlob.Match(strSpanTag).Groups["blob"].Value);
			if (placeholder == null)
				return string.Empty;

			calculator.Proceed(placeholder);

			CPlaceholderValueImage image = calculator.Result as CPlaceholderValueImage;
			if (image != null)
				return string.Format("<img src=\"{0}\">", image.ImagePath);

			CPlaceholderValueString value = calculator.Result as CPlaceholderValueString;
			if (value == null)
				return string.Empty;
			// only markup characters are escaped: the rest is left to the disclaimer's entity pass
			return (value.Format == EnumMailFormat.formatHtml) ? value.Text
				: value.Text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
		}

		/// <summary>
		/// Web, data and content-id sources stay as they are; a local picture gets its full path,
		/// or the content id it is attached under.
		/// </summary>
		private string ProcessImage(string strSrc)
		{
			string strPath = GetImagePath(m_strHtmlBaseUrl, strSrc);
			if (strPath == null)
				return strSrc;

			if (m_contentImages == null)
				return strPath;

			string strContentId = m_contentImages.MakeContentIdUnique(Path.GetFileName(strPath));
			m_contentImages.Add(new CContentAttachmentDesc(strPath, strContentId));
			return "cid:" + strContentId;
		}

		/// <summary>
		/// The local file a picture's source names, resolved against the template's file (or
		/// folder); null for web, data and content-id sources. A relative source stays as it is
		/// when there is no base.
		/// </summary>
		internal static string GetImagePath(string strHtmlBaseUrl, string strSrc)
		{
			if (Regex.IsMatch(strSrc, @"^(https?|data|cid|mailto):", RegexOptions.IgnoreCase))
				return null;
			if (strSrc.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
				return new Uri(strSrc).LocalPath;
			if (Path.IsPathRooted(strSrc) || string.IsNullOrEmpty(strHtmlBaseUrl))
				return strSrc;

			string strBaseDir = Directory.Exists(strHtmlBaseUrl) ? strHtmlBaseUrl : Path.GetDirectoryName(strHtmlBaseUrl);
			return Path.GetFullPath(Path.Combine(strBaseDir, WebUtility.UrlDecode(strSrc)));
		}
	}
}
