using System;
using System.Collections.Generic;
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
		CProcessingTrace ProcessingTrace { get; }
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
