using System;
using System.Collections.Generic;

namespace ER.Shared.Settings
{
	/// <summary>
	/// The configured rules, in the order they are checked.
	/// </summary>
	[Serializable]
	public class CRuleDescContainer : List<CRuleDesc>
	{
	}
}
