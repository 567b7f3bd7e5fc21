using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using ER.Shared.Html;

namespace ER.Shared.HtmlDom
{
	/// <summary>
	/// Text between tags, as it stands in the document.
	/// </summary>
	public class CHtmlFragmentText : ITextFragment
	{
		/// <summary>
		/// iStart and iLength tell where the text stood in the loaded HTML (0 for inserted text).
		/// </summary>
		public CHtmlFragmentText(string strValue, int iStart, int iLength)
		{
			Value = strValue;
			Start = iStart;
			Length = iLength;
		}

		public string Value { get; private set; }

		public int Start { get; private set; }

		public int Length { get; private set; }
	}

	/// <summary>
	/// One tag (or comment, or declaration) as it stands in the document. TagName is the name in
	/// lower case, with a leading '/' for a closing tag; an opening tag knows its closing peer.
	/// </summary>
	public class CHtmlFragmentTagEx : ITextFragment
	{
		private static Regex m_regexName = new Regex(@"^<\s*(?<name>/?\s*[A-Za-z][\w:-]*)");

		public CHtmlFragmentTagEx(string strValue)
		{
			Value = strValue;
			Match match = m_regexName.Match(strValue);
			TagName = match.Success ? Regex.Replace(match.Groups["name"].Value, @"\s", "").ToLowerInvariant() : string.Empty;
		}

		public string Value { get; set; }

		public string TagName { get; private set; }

		/// <summary>
		/// The tag that closes this one; null for closing, empty and unclosed tags.
		/// </summary>
		public CHtmlFragmentTagEx ClosingPeerTag { get; internal set; }
	}

	/// <summary>
	/// HTML split into text and tag fragments; its text is the fragments' values in order.
	/// </summary>
	public class CHtmlDocument
	{
		private static Regex m_regexTag = new Regex(@"<!--.*?-->|<![^>]*>|<\?[^>]*>|</?\s*[A-Za-z][^>]*>", RegexOptions.Singleline);
		private static HashSet<string> m_setEmptyTags = new HashSet<string> { "br", "img", "hr", "meta", "link", "input", "area", "base", "col", "param", "wbr" };

		protected List<ITextFragment> m_fragments = new List<ITextFragment>();

		public void Load(string strHtml)
		{
			m_fragments.Clear();
			Stack<CHtmlFragmentTagEx> openTags = new Stack<CHtmlFragmentTagEx>();
			int iPos = 0;
			for (Match match = m_regexTag.Match(strHtml ?? string.Empty); match.Success; match = match.NextMatch())
			{
				if (match.Index > iPos)
					m_fragments.Add(new CHtmlFragmentText(strHtml.Substring(iPos, match.Index - iPos), iPos, match.Index - iPos));
				iPos = match.Index + match.Length;

				CHtmlFragmentTagEx tag = new CHtmlFragmentTagEx(match.Value);
				m_fragments.Add(tag);
				if (tag.TagName.Length == 0 || m_setEmptyTags.Contains(tag.TagName) || tag.Value.EndsWith("/>"))
					continue;
				if (!tag.TagName.StartsWith("/"))
				{
					openTags.Push(tag);
					continue;
				}

				// a closing tag closes the nearest open tag of its name, and the unclosed ones inside
				CHtmlFragmentTagEx openTag = null;
				foreach (CHtmlFragmentTagEx item in openTags)
				{
					if (item.TagName == tag.TagName.Substring(1))
					{
						openTag = item;
						break;
					}
				}
				if (openTag == null)
					continue;
				while (openTags.Pop() != openTag)
				{
				}
				openTag.ClosingPeerTag = tag;
			}
			if (strHtml != null && iPos < strHtml.Length)
				m_fragments.Add(new CHtmlFragmentText(strHtml.Substring(iPos), iPos, strHtml.Length - iPos));
		}

		public int Count
		{
			get { return m_fragments.Count; }
		}

		public ITextFragment this[int iIndex]
		{
			get { return m_fragments[iIndex]; }
		}

		public int IndexOf(ITextFragment fragment)
		{
			return m_fragments.IndexOf(fragment);
		}

		/// <summary>
		/// The fragments from iFrom to iTo, both included; empty when iTo is before iFrom.
		/// </summary>
		public List<ITextFragment> Subfragments(int iFrom, int iTo)
		{
			return (iTo < iFrom) ? new List<ITextFragment>() : m_fragments.GetRange(iFrom, iTo - iFrom + 1);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			foreach (ITextFragment fragment in m_fragments)
				sb.Append(fragment.Value);
			return sb.ToString();
		}
	}

	/// <summary>
	/// A message body's HTML: where its content starts and ends, and insertion around fragments.
	/// </summary>
	public class CHtmlDocumentEx : CHtmlDocument
	{
		/// <summary>
		/// The body's opening tag, after which the content starts; null when there is none.
		/// </summary>
		public CHtmlFragmentTagEx MessageStartTag
		{
			get { return FindTag("body"); }
		}

		/// <summary>
		/// The body's closing tag, before which the content ends; null when there is none.
		/// </summary>
		public CHtmlFragmentTagEx MessageEndTag
		{
			get { return FindTag("/body"); }
		}

		public ITextFragment InsertBefore(ITextFragment fragment, ITextFragment fragmentNew)
		{
			m_fragments.Insert(IndexOf(fragment), fragmentNew);
			return fragmentNew;
		}

		public ITextFragment InsertAfter(ITextFragment fragment, ITextFragment fragmentNew)
		{
			m_fragments.Insert(IndexOf(fragment) + 1, fragmentNew);
			return fragmentNew;
		}

		private CHtmlFragmentTagEx FindTag(string strTagName)
		{
			foreach (ITextFragment fragment in m_fragments)
			{
				CHtmlFragmentTagEx tag = fragment as CHtmlFragmentTagEx;
				if (tag != null && tag.TagName == strTagName)
					return tag;
			}
			return null;
		}
	}
}
