using System;

namespace ER.Shared.Placeholders
{
	/// <summary>
	/// A directory property of the sender, named by its display name (see ADPropertyNamesContainer).
	/// </summary>
	[Serializable]
	public class CPlaceholderSenderProperty : CPlaceholderTextual
	{
		public CPlaceholderSenderProperty(string strPropertyDisplayName) : base(strPropertyDisplayName)
		{
		}
	}

	/// <summary>
	/// The sender's mail address as a mailto link.
	/// </summary>
	[Serializable]
	public class CPlaceholderSenderEmailAsLink : CPlaceholderHtmlOnly
	{
		public CPlaceholderSenderEmailAsLink() : base("E-Mail Address as Link")
		{
		}
	}

	/// <summary>
	/// The sender's web page as a link.
	/// </summary>
	[Serializable]
	public class CPlaceholderSenderWebPageAsLink : CPlaceholderHtmlOnly
	{
		public CPlaceholderSenderWebPageAsLink() : base("Web Page as Link")
		{
		}
	}

	/// <summary>
	/// The sender's directory photo.
	/// </summary>
	[Serializable]
	public class CPlaceholderSenderPhoto : CPlaceholderHtmlOnly
	{
		public CPlaceholderSenderPhoto() : base("Sender Photo")
		{
		}
	}

	/// <summary>
	/// The sender's address as the message carries it.
	/// </summary>
	[Serializable]
	public class CPlaceholderOriginalSender : CPlaceholderDesc
	{
		public CPlaceholderOriginalSender() : base("Original Sender")
		{
		}
	}
}
