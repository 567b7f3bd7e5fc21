using Common;

namespace ER.Shared.RulesProcessor.Parser
{
	/// <summary>
	/// Computes the value of one field at a time; Result holds the last one.
	/// </summary>
	public interface IPlaceholderValueCalculator
	{
		void Proceed(IPlaceholderDesc placeholder);
		IPlaceholderValue Result { get; }
	}
}
