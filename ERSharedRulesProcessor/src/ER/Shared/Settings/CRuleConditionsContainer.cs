using System;
using System.Collections.Generic;
using ER.Shared.Settings.Conditions;

namespace ER.Shared.Settings
{
	/// <summary>
	/// Conditions joined by AND (all must hold) or by OR (one is enough).
	/// </summary>
	[Serializable]
	public class CRuleConditionsContainer : List<IRuleConditionDesc>
	{
		private bool m_bAndMode = true;

		public bool AndMode
		{
			get { return m_bAndMode; }
			set { m_bAndMode = value; }
		}
	}
}
