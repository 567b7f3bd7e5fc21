using System;
using ER.Shared.Settings.Actions;

namespace ES.Lib
{
	/// <summary>
	/// The product's insert-disclaimer action.
	/// </summary>
	[Serializable]
	public class CRuleActionInsertDisclaimerEx : CRuleActionInsertDisclaimer
	{
	}
}
