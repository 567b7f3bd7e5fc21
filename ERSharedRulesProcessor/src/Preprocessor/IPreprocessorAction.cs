using System;

namespace ER.Shared.RulesProcessor.Preprocessor
{
	/// <summary>
	/// Action done on a message before its rules are processed.
	/// </summary>
	public interface IPreprocessorAction
	{
		Guid ID { get; }
	}
}
