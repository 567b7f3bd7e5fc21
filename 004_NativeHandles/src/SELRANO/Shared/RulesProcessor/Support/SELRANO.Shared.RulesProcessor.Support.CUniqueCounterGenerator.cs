namespace SELRANO.Shared.RulesProcessor.Support
{
	/// <summary>
	/// Has no members, so instances carry no state.
	/// </summary>
	public class CUniqueCounterGenerator
	{
	}
}
