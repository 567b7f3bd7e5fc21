using System;
using Common;

namespace ER.Shared.Placeholders
{
	/// <summary>
	/// All recipients' addresses.
	/// </summary>
	[Serializable]
	public class CPlaceholderRecipientAddress : CPlaceholderTextual
	{
		public CPlaceholderRecipientAddress() : base("Recipient Address")
		{
		}
	}

	/// <summary>
	/// The first recipient's address and how many more there are.
	/// </summary>
	[Serializable]
	public class CPlaceholderRecipientShort : CPlaceholderTextual
	{
		public CPlaceholderRecipientShort() : base("Recipient Address (Short)")
		{
		}
	}

	/// <summary>
	/// The first recipient's address.
	/// </summary>
	[Serializable]
	public class CPlaceholderOriginalRecipient : CPlaceholderDesc
	{
		public CPlaceholderOriginalRecipient() : base("Original Recipient")
		{
		}
	}

	[Serializable]
	public class CPlaceholderMessageSubject : CPlaceholderTextual
	{
		public CPlaceholderMessageSubject() : base("Message Subject")
		{
		}
	}

	[Serializable]
	public class CPlaceholderOriginalSubject : CPlaceholderTextual
	{
		public CPlaceholderOriginalSubject() : base("Original Subject")
		{
		}
	}

	[Serializable]
	public class CPlaceholderMessageID : CPlaceholderTextual
	{
		public CPlaceholderMessageID() : base("Message ID")
		{
		}
	}

	/// <summary>
	/// Name of the server the message is processed on.
	/// </summary>
	[Serializable]
	public class CPlaceholderSendingServerName : CPlaceholderTextual
	{
		public CPlaceholderSendingServerName() : base("Sending Server Name")
		{
		}
	}

	/// <summary>
	/// A time written with a .NET date and time format string.
	/// </summary>
	[Serializable]
	public abstract class CPlaceholderFormattedTime : CPlaceholderDesc
	{
		private string m_strFormat = "MM/dd/yyyy";

		protected CPlaceholderFormattedTime(string strDisplayName) : base(strDisplayName)
		{
		}

		public string Format
		{
			get { return m_strFormat; }
			set { m_strFormat = value; }
		}
	}

	/// <summary>
	/// The time the message is processed.
	/// </summary>
	[Serializable]
	public class CPlaceholderDateTime : CPlaceholderFormattedTime
	{
		public CPlaceholderDateTime() : base("Date/Time")
		{
		}
	}

	/// <summary>
	/// The time the message was sent.
	/// </summary>
	[Serializable]
	public class CPlaceholderMessageTime : CPlaceholderFormattedTime
	{
		public CPlaceholderMessageTime() : base("Message Time")
		{
		}
	}

	/// <summary>
	/// Name of the attachment a rich-text message shows the field for.
	/// </summary>
	[Serializable]
	public class CPlaceholderMessageAttachmentFilename : CPlaceholderDesc
	{
		public CPlaceholderMessageAttachmentFilename() : base("Attachment File Name")
		{
		}

		public override bool ExistInFormat(EnumMailFormat format)
		{
			return format == EnumMailFormat.formatRtf;
		}
	}

	/// <summary>
	/// The message's attachments, by name, by path, or both.
	/// </summary>
	[Serializable]
	public class CPlaceholderMessageAttachmentsFilenames : CPlaceholderTextual
	{
		public enum EnumMode
		{
			FileName,
			FilePath,
			FileNameAndFilePath
		}

		private EnumMode m_mode = EnumMode.FileName;

		public CPlaceholderMessageAttachmentsFilenames() : base("Attachments File Names")
		{
		}

		public EnumMode Mode
		{
			get { return m_mode; }
			set { m_mode = value; }
		}
	}

	/// <summary>
	/// The message's attachments as links to their paths.
	/// </summary>
	[Serializable]
	public class CPlaceholderMessageAttachmentsFilenamesAsLinks : CPlaceholderHtmlOnly
	{
		public CPlaceholderMessageAttachmentsFilenamesAsLinks() : base("Attachments File Names as Links")
		{
		}
	}
}
