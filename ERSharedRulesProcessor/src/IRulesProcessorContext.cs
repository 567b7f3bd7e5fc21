using System;
using System.Collections.Generic;
using System.IO;
using AD;
using Common;
using ER.Shared.RulesProcessor.Trace;

namespace ER.Shared.RulesProcessor
{
	/// <summary>
	/// What the mail-server agent that calls the rules processor hands in for its work.
	/// </summary>
	public interface IRulesProcessorContext
	{
		IAgentLogFile AgentLogFile { get; }
		IServicesContainer Services { get; }
		IUserDataCache Cache { get; }
		IDemoMarkers DemoMarkers { get; }
		/// <summary>
		/// HTML entities are written hexadecimal (&amp;#xe9;) rather than decimal.
		/// </summary>
		bool HexHtmlEntities { get; }
		/// <summary>
		/// Pictures of HTML disclaimers are attached to the message under content ids.
		/// </summary>
		bool RunningUnderExchange { get; }
	}

	/// <summary>
	/// The marks an unlicensed caller adds to the bottom disclaimers, one per mail format.
	/// </summary>
	public interface IDemoMarkers
	{
		bool AddMarkers { get; }
		string HtmlMarker { get; }
		string PlainTextMarker { get; }
		string RtfMarker { get; }
	}

	/// <summary>
	/// Directory data of the users, as the agent keeps it.
	/// </summary>
	public interface IUserDataCache
	{
		/// <summary>
		/// Returns null when the user is not known.
		/// </summary>
		UserAdData GetUser(UserAddress address, IAgentLogFile logFile);
	}

	/// <summary>
	/// The message being processed, as the mail-server agent offers it.
	/// </summary>
	public interface IMessage
	{
		IEmailPerson Sender { get; }
		/// <summary>
		/// The recipients; the rules finder may replace them while it checks one at a time.
		/// </summary>
		IRecipientsCollection Recipients { get; }
		string Subject { get; }
		string MessageID { get; }
		/// <summary>
		/// DateTime.MinValue when the message has no time.
		/// </summary>
		DateTime MessageTime { get; }
		IEnumerable<IProcessedAttachment> ProcessedAttachments { get; }
		/// <summary>
		/// The attachments the message will leave with.
		/// </summary>
		IMessageAttachments Attachments { get; }
		CProcessingTrace ProcessingTrace { get; }
		/// <summary>
		/// The body's content and the character set it is written in (CMessageBody reads and
		/// writes it).
		/// </summary>
		Stream GetBodyContentReadStream();
		Stream GetBodyContentWriteStream();
		string BodyCharset { get; }
	}

	public interface IMessageAttachments
	{
		/// <summary>
		/// Attaches pictures to be shown by their content ids.
		/// </summary>
		void Add(IEnumerable<CContentAttachmentDesc> images);
	}

	/// <summary>
	/// An attachment of the message; FilePath is empty when it has no path.
	/// </summary>
	public interface IProcessedAttachment
	{
		string FileName { get; }
		string FilePath { get; }
	}
}
