/*
 * A condition on one directory property of the sender: the property's name and a comparison
 * criterion, both set once in the constructor and read-only afterwards, plus a readable label
 * built from them.
 */
using System;
using AD;

namespace ER.Shared.Settings.Conditions
{
	/// <summary>
	/// Holds when the sender's directory property (by its LDAP name) meets the criterion.
	/// </summary>
	[Serializable]
	public class CRuleConditionDescSenderADProperty : IRuleConditionDesc
	{
		private string m_strPropertyName;
		private ADPropertyCompareCriterion m_criterion;

		public CRuleConditionDescSenderADProperty(string strPropertyName, ADPropertyCompareCriterion criterion)
		{
			m_strPropertyName = strPropertyName;
			m_criterion = criterion;
		}

		public string PropertyName
		{
			get { return m_strPropertyName; }
		}

		public ADPropertyCompareCriterion Criterion
		{
			get { return m_criterion; }
		}

		public string DisplayName
		{
			// Only ct_Contains reads as "contains"; every other comparison type shows as "is",
			// e.g. Sender's 'department' is 'Sales'.
			get { return string.Format("Sender's '{0}' {1} '{2}'", m_strPropertyName,
				(m_criterion.ComparsionType == EnumComparsionType.ct_Contains) ? "contains" : "is", m_criterion.PropertyValue); }
		}
	}
}
