using System;

namespace ER.Shared.Settings.Actions
{
	/// <summary>
	/// An action a rule takes on the messages it applies to.
	/// </summary>
	public interface IRuleActionDesc
	{
	}

	/// <summary>
	/// Inserts disclaimers: the templates of each mail format and where and how they go.
	/// </summary>
	[Serializable]
	public class CRuleActionInsertDisclaimer : IRuleActionDesc
	{
		private CDisclaimerTemplatesHtml m_htmlTemplates = new CDisclaimerTemplatesHtml();
		private CDisclaimerTemplatesPureText m_textTemplates = new CDisclaimerTemplatesPureText();
		private CDisclaimerTemplatesRTF m_rtfTemplates = new CDisclaimerTemplatesRTF();
		private CDisclaimerOptions m_options = new CDisclaimerOptions();

		public CDisclaimerTemplatesHtml HtmlTemplates { get { return m_htmlTemplates; } }
		public CDisclaimerTemplatesPureText TextTemplates { get { return m_textTemplates; } }
		public CDisclaimerTemplatesRTF RtfTemplates { get { return m_rtfTemplates; } }
		public CDisclaimerOptions Options { get { return m_options; } }
	}

	/// <summary>
	/// How each disclaimer position treats a copy already in the message.
	/// </summary>
	[Serializable]
	public class CDisclaimerOptions
	{
		private CDisclaimerOptionsItem m_top = new CDisclaimerOptionsItem();
		private CDisclaimerOptionsBottom m_bottom = new CDisclaimerOptionsBottom();
		private CDisclaimerOptionsItem m_left = new CDisclaimerOptionsItem();
		private CDisclaimerOptionsItem m_right = new CDisclaimerOptionsItem();
		private bool m_bIsMultiDisclaimer = false;

		public CDisclaimerOptionsItem Top { get { return m_top; } }
		public CDisclaimerOptionsBottom Bottom { get { return m_bottom; } }
		public CDisclaimerOptionsItem Left { get { return m_left; } }
		public CDisclaimerOptionsItem Right { get { return m_right; } }

		/// <summary>
		/// A line break separates each disclaimer from the body.
		/// </summary>
		public bool IsMultiDisclaimer
		{
			get { return m_bIsMultiDisclaimer; }
			set { m_bIsMultiDisclaimer = value; }
		}
	}

	[Serializable]
	public class CDisclaimerOptionsItem
	{
		private bool m_bRemoveExistingDisclaimer = false;
		private bool m_bDoNotInsertIfAlreadyExists = false;

		public bool RemoveExistingDisclaimer
		{
			get { return m_bRemoveExistingDisclaimer; }
			set { m_bRemoveExistingDisclaimer = value; }
		}

		public bool DoNotInsertIfAlreadyExists
		{
			get { return m_bDoNotInsertIfAlreadyExists; }
			set { m_bDoNotInsertIfAlreadyExists = value; }
		}
	}

	/// <summary>
	/// The bottom disclaimer goes at the end of the body, or right after the reply text of a reply.
	/// </summary>
	[Serializable]
	public class CDisclaimerOptionsBottom : CDisclaimerOptionsItem
	{
		/// <summary>
		/// The two names of the "after reply text" option are the same value.
		/// </summary>
		public enum EnumInsertOption
		{
			ioAtTheEnd,
			ioAfterReplayText,
			DirectlyAfterReplyText = ioAfterReplayText
		}

		private EnumInsertOption m_insertOptions = EnumInsertOption.ioAtTheEnd;

		public EnumInsertOption InsertOptions
		{
			get { return m_insertOptions; }
			set { m_insertOptions = value; }
		}
	}
}
