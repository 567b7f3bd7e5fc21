// Stand-in for TX Text Control's HTML filter: reads the text, line breaks, paragraphs (as
// paragraph ends) and pictures of HTML through HtmlAgilityPack, and writes text with <br> and
// pictures as data: URIs. Formatting is neither read nor written.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace TXTextControl
{
	internal static class CHtmlReader
	{
		/// <summary>
		/// Elements that stand on lines of their own.
		/// </summary>
		private static readonly HashSet<string> m_blocks = new HashSet<string> { "p", "div", "h1", "h2", "h3",
			"h4", "h5", "h6", "li", "tr", "table", "ul", "ol", "blockquote", "pre", "hr", "dl", "dt", "dd" };

		private static readonly HashSet<string> m_skipped = new HashSet<string> { "head", "title", "script", "style" };

		public static CTxDocument Read(string strHtml)
		{
			HtmlDocument html = new HtmlDocument();
			html.LoadHtml(strHtml);
			CTxDocument document = new CTxDocument();
			ReadNodes(html.DocumentNode, document, false);
			return document;
		}

		private static void ReadNodes(HtmlNode parent, CTxDocument document, bool bPre)
		{
			foreach (HtmlNode node in parent.ChildNodes)
			{
				string strName = node.Name.ToLowerInvariant();
				if (node.NodeType == HtmlNodeType.Text)
				{
					AppendText(document, ((HtmlTextNode)node).Text, bPre);
				}
				else if (node.NodeType != HtmlNodeType.Element || m_skipped.Contains(strName))
				{
				}
				else if (strName == "br")
				{
					document.AppendText('\n');
				}
				else if (strName == "img")
				{
					CTxPicture picture = CTxPicture.FromSource(HtmlEntity.DeEntitize(node.GetAttributeValue("src", string.Empty)));
					if (picture != null)
					{
						document.AppendPicture(picture);
					}
				}
				else
				{
					bool bBlock = m_blocks.Contains(strName);
					if (bBlock)
					{
						EndLine(document);
					}
					ReadNodes(node, document, bPre || strName == "pre");
					if (bBlock)
					{
						EndLine(document);
					}
					else if (strName == "td" || strName == "th")
					{
						document.AppendText('\t');
					}
				}
			}
		}

		/// <summary>
		/// Outside pre, white space runs are one space, and none at a line's start.
		/// </summary>
		private static void AppendText(CTxDocument document, string strRaw, bool bPre)
		{
			string strText = bPre ? strRaw.Replace("\r\n", "\n") : Regex.Replace(strRaw, "[ \t\r\n\f]+", " ");
			if (!bPre && strText.StartsWith(" ") && (document.LastChar == ' ' || document.LastChar == '\n'))
			{
				strText = strText.Substring(1);
			}
			document.AppendText(HtmlEntity.DeEntitize(strText));
		}

		private static void EndLine(CTxDocument document)
		{
			if (document.LastChar != '\n')
			{
				document.AppendText('\n');
			}
		}
	}

	internal class CHtmlWriter : ITxWriter
	{
		private StringBuilder m_sb = new StringBuilder();

		public static string Write(CTxDocument document, bool bBodyOnly)
		{
			CHtmlWriter writer = new CHtmlWriter();
			document.Write(writer);
			if (bBodyOnly)
			{
				return writer.m_sb.ToString();
			}
			return "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head><body>"
				+ writer.m_sb + "</body></html>";
		}

		public void Text(char c)
		{
			if (c == '\n')
				m_sb.Append("<br>");
			else if (c == '&')
				m_sb.Append("&amp;");
			else if (c == '<')
				m_sb.Append("&lt;");
			else if (c == '>')
				m_sb.Append("&gt;");
			else if (c == '"')
				m_sb.Append("&quot;");
			else if (c == '\u00A0')
				m_sb.Append("&nbsp;");
			else
				m_sb.Append(c);
		}

		/// <summary>
		/// src comes first: the editor looks for exactly &lt;img src="data:...
		/// </summary>
		public void Picture(CTxPicture picture)
		{
			m_sb.AppendFormat("<img src=\"data:image/{0};base64,{1}\">", picture.Format, System.Convert.ToBase64String(picture.Data));
		}

		public void FieldStart(TextField field)
		{
		}

		public void FieldEnd(TextField field)
		{
		}
	}
}
