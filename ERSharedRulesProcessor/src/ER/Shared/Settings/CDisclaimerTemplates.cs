using System;

namespace ER.Shared.Settings
{
	/// <summary>
	/// One disclaimer template of a mail format: shown or not, its text, and the file it was
	/// written to (the base its pictures are found from).
	/// </summary>
	[Serializable]
	public abstract class CDisclaimerTemplateDesc
	{
		private bool m_bVisible = false;
		private string m_strTemplateText = "";
		private string m_strTemplateFilePath = "";

		public bool Visible
		{
			get { return m_bVisible; }
			set { m_bVisible = value; }
		}

		public string TemplateText
		{
			get { return m_strTemplateText; }
			set { m_strTemplateText = value; }
		}

		public string TemplateFilePath
		{
			get { return m_strTemplateFilePath; }
			set { m_strTemplateFilePath = value; }
		}
	}

	/// <summary>
	/// HTML template; placeholders are the editor's placeholder spans.
	/// </summary>
	[Serializable]
	public class CDisclaimerTemplateDescHtml : CDisclaimerTemplateDesc
	{
	}

	/// <summary>
	/// RTF template; placeholders are text fields named by their blobs.
	/// </summary>
	[Serializable]
	public class CDisclaimerTemplateDescRtf : CDisclaimerTemplateDesc
	{
	}

	/// <summary>
	/// Plain-text template. The inserter reads ParserReadyTemplateText: the text with each
	/// placeholder as the token CParserPureText defines.
	/// </summary>
	[Serializable]
	public class CDisclaimerTemplateDescText : CDisclaimerTemplateDesc
	{
		private string m_strParserReadyTemplateText = "";

		public string ParserReadyTemplateText
		{
			get { return m_strParserReadyTemplateText; }
			set { m_strParserReadyTemplateText = value; }
		}
	}

	[Serializable]
	public class CDisclaimerTemplatesHtml
	{
		private CDisclaimerTemplateDescHtml m_top = new CDisclaimerTemplateDescHtml();
		private CDisclaimerTemplateDescHtml m_bottom = new CDisclaimerTemplateDescHtml();
		private CDisclaimerTemplateDescHtml m_left = new CDisclaimerTemplateDescHtml();
		private CDisclaimerTemplateDescHtml m_right = new CDisclaimerTemplateDescHtml();

		public CDisclaimerTemplateDescHtml Top { get { return m_top; } }
		public CDisclaimerTemplateDescHtml Bottom { get { return m_bottom; } }
		public CDisclaimerTemplateDescHtml Left { get { return m_left; } }
		public CDisclaimerTemplateDescHtml Right { get { return m_right; } }
	}

	[Serializable]
	public class CDisclaimerTemplatesPureText
	{
		private CDisclaimerTemplateDescText m_top = new CDisclaimerTemplateDescText();
		private CDisclaimerTemplateDescText m_bottom = new CDisclaimerTemplateDescText();

		public CDisclaimerTemplateDescText Top { get { return m_top; } }
		public CDisclaimerTemplateDescText Bottom { get { return m_bottom; } }
	}

	[Serializable]
	public class CDisclaimerTemplatesRTF
	{
		private CDisclaimerTemplateDescRtf m_top = new CDisclaimerTemplateDescRtf();
		private CDisclaimerTemplateDescRtf m_bottom = new CDisclaimerTemplateDescRtf();

		public CDisclaimerTemplateDescRtf Top { get { return m_top; } }
		public CDisclaimerTemplateDescRtf Bottom { get { return m_bottom; } }
	}
}
