using AD;
using Common;
using ER.Shared.RulesProcessor.Services;

namespace ER.Shared.RulesProcessor.Parser
{
	/// <summary>
	/// What the fields of a template are computed from; one is made for each template processed.
	/// </summary>
	public class CParserParams
	{
		public CParserParams(UserAdData senderData, IMessage message, IAgentLogFile logFile, IServicesContainer services)
		{
			SenderData = senderData;
			Message = message;
			LogFile = logFile;
			Services = services;

			// A new template begins: the sequential rotations the earlier ones read move on.
			if (services != null)
				services.GetService<CServiceSeqentialObjectCounters>().AdvanceReadCounters();
		}

		/// <summary>
		/// The sender's directory data; null when he is not known.
		/// </summary>
		public UserAdData SenderData { get; private set; }

		public IMessage Message { get; private set; }

		public IAgentLogFile LogFile { get; private set; }

		public IServicesContainer Services { get; private set; }
	}
}
