using ER.Shared.RulesProcessor.Trace;
using ER.Shared.Settings.Conditions;

namespace ER.Shared.RulesProcessor.Conditions
{
	/// <summary>
	/// Tells whether a condition holds for a message.
	/// </summary>
	public interface IExecutorCondition
	{
		bool Proceed(IRuleConditionDesc condition, IMessage message, CTraceConditions trace);
	}
}
