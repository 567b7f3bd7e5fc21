using System.Linq;
using System.Text.RegularExpressions;

namespace ER.Shared.RulesProcessor.Text
{
	/// <summary>
	/// Edits a plain-text message body.
	/// </summary>
	public class CTextProcessor
	{
		private string m_strText = string.Empty;

		public void PutText(string strText)
		{
			m_strText = strText ?? string.Empty;
		}

		/// <summary>
		/// Removes every copy of the text. With bWithAddedSpaces a copy whose white space and line
		/// breaks were changed (a mail client rewrapping it) goes too; with bRemoveEmptyLines the
		/// line end behind a copy goes with it, so no empty line is left where it stood.
		/// </summary>
		public void RemoveText(string strText, bool bWithAddedSpaces, bool bRemoveEmptyLines)
		{
			string[] words = (strText ?? string.Empty).Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return;

			string strPattern = bWithAddedSpaces ? string.Join(@"\s+", words.Select(Regex.Escape)) : Regex.Escape(strText);
			if (bRemoveEmptyLines)
				strPattern += @"[ \t]*(\r?\n)?";
			m_strText = Regex.Replace(m_strText, strPattern, string.Empty);
		}

		public string GetText()
		{
			return m_strText;
		}
	}
}
