using System;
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
	}

	/// <summary>
	/// The message being processed, as the mail-server agent offers it.
	/// </summary>
	public interface IMessage
	{
		/// <summary>
		/// The recipients; the rules finder may replace them while it checks one at a time.
		/// </summary>
		IRecipientsCollection Recipients { get; }
		/// <summary>
		/// DateTime.MinValue when the message has no time.
		/// </summary>
		DateTime MessageTime { get; }
		CProcessingTrace ProcessingTrace { get; }
	}
}
