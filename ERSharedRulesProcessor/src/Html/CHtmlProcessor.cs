namespace ER.Shared.RulesProcessor.Html
{
	/// <summary>
	/// Edits a message body's HTML as text.
	/// </summary>
	public class CHtmlProcessor
	{
		private string m_strHtml = string.Empty;

		public void PutHtml(string strHtml)
		{
			m_strHtml = strHtml ?? string.Empty;
		}

		/// <summary>
		/// Removes every copy of the content that stands in the HTML as it is.
		/// </summary>
		public void RemoveContent(string strContent)
		{
			if (!string.IsNullOrEmpty(strContent))
				m_strHtml = m_strHtml.Replace(strContent, string.Empty);
		}

		public string GetHtml()
		{
			return m_strHtml;
		}
	}
}
