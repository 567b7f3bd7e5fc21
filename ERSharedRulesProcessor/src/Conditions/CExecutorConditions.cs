using AD;
using C2Common.Multimethods;
using ER.Shared.RulesProcessor.Trace;
using ER.Shared.Settings.Conditions;

namespace ER.Shared.RulesProcessor.Conditions
{
	/// <summary>
	/// Evaluates the conditions the project knows, chosen by the runtime type of the description;
	/// a condition of any other kind does not hold.
	/// </summary>
	public class CExecutorConditions : IExecutorCondition
	{
		private IRulesProcessorContext m_context;
		private CMethodsContainer<IRuleConditionDesc> m_multimethods = new CMethodsContainer<IRuleConditionDesc>();
		private IMessage m_message;
		private bool m_bResult;

		public CExecutorConditions(IRulesProcessorContext context)
		{
			m_context = context;
			m_multimethods.Add(new CMethodPtr<CRuleConditionDescSenderADProperty, IRuleConditionDesc>(this.Proceed));
		}

		public bool Proceed(IRuleConditionDesc condition, IMessage message, CTraceConditions trace)
		{
			m_bResult = false;
			m_message = message;
			m_multimethods.Invoke(condition);
			m_context.AgentLogFile.LogInfoMessage(string.Format("Condition '{0}' met: {1}", condition.DisplayName, m_bResult));
			return m_bResult;
		}

		/// <summary>
		/// An unknown sender, or one without the property, does not meet it.
		/// </summary>
		private void Proceed(CRuleConditionDescSenderADProperty condition)
		{
			UserAdData senderData = m_context.Cache.GetUser(m_message.Sender.Address, m_context.AgentLogFile);
			if (senderData == null || senderData.Properties == null)
				return;

			IADValue value = senderData.Properties.FindValue(condition.PropertyName);
			if (value == null)
				return;

			m_bResult = ADValuesComparator.Compare(value, condition.Criterion);
		}
	}
}
