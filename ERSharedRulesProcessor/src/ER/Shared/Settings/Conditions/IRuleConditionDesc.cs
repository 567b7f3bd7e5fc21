namespace ER.Shared.Settings.Conditions
{
	/// <summary>
	/// Description of one condition of a rule.
	/// </summary>
	public interface IRuleConditionDesc
	{
		string DisplayName { get; }
	}
}
