/*
 * Holds the shared state for disclaimer inserters: the rules context, the insert-disclaimer action
 * and the message that a subclass's Proceed works on, plus a flag that subclasses read to suppress
 * demo markers. GetDisclaimerFinderService reuses the finder already registered in the context's
 * services, or creates and registers one, so every later call in the same context gets the same
 * instance.
 */
using C2Common.LogFile;
using Common;
using ER.Shared.Settings.Actions;

using ER.Shared.RulesProcessor.Parser;
using ER.Shared.RulesProcessor.Text;
using ER.Shared.RulesProcessor.Services;

using ER.Shared.RulesProcessor.TextProcessors;

namespace ER.Shared.RulesProcessor.Actions
{
	public abstract class CDisclaimerInserter
	{
		protected CRuleActionInsertDisclaimer m_action;
		protected IRulesProcessorContext m_context;

		protected IMessage m_message;
		private bool m_bIgnoreMarkers;

		public abstract void Proceed();

		public CDisclaimerInserter(IRulesProcessorContext context, CRuleActionInsertDisclaimer action, IMessage message)
		{
			this.m_context = context;
			this.m_action = action;
			this.m_message = message;
		}

		/// <summary>
		/// Set before Proceed; the HTML inserter reads it when it decides whether the bottom
		/// disclaimer carries the demo marker.
		/// </summary>
		public bool IgnoreMarkers
		{
			get
			{
				return this.m_bIgnoreMarkers;
			}

			set
			{
				this.m_bIgnoreMarkers = value;
			}
		}

		protected ER.Shared.RulesProcessor.Support.CServiceDisclaimerFinder GetDisclaimerFinderService()
		{
			ER.Shared.RulesProcessor.Support.CServiceDisclaimerFinder serviceDisclaimerFinder = this.m_context.Services.FindService<ER.Shared.RulesProcessor.Support.CServiceDisclaimerFinder>();
			if (serviceDisclaimerFinder == null)
			{
				serviceDisclaimerFinder = new ER.Shared.RulesProcessor.Support.CServiceDisclaimerFinder();
				this.m_context.Services.AddService(serviceDisclaimerFinder);
			}

			return serviceDisclaimerFinder;
		}
	}
}
