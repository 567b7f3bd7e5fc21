/*
 * Matches Active Directory property values against a compare criterion. Compare picks a comparer
 * by the value's exact runtime type, and the static constructor registers only ADValueString, so
 * values of any other type never match. The string comparer trims both sides and uses only the
 * first criterion value. It returns true as soon as any one of the value's entries matches.
 */
using System;
using System.Collections.Generic;
using AD;

namespace ER.Shared.RulesProcessor.Conditions
{
	internal static class ADValuesComparator
	{
		private delegate bool DelegateComparer(IADValue value, ADPropertyCompareCriterion criterion);

		private static Dictionary<System.Type, DelegateComparer> m_mapComparators;

		static ADValuesComparator()
		{
			ADValuesComparator.m_mapComparators = new Dictionary<Type, DelegateComparer>();
			ADValuesComparator.m_mapComparators[typeof(ADValueString)] = new DelegateComparer(InternComparatorString);
		}

		public static bool Compare(IADValue value, ADPropertyCompareCriterion criterion)
		{
			DelegateComparer delegateComparer = null;

			m_mapComparators.TryGetValue(value.GetType(), out delegateComparer);

			if (delegateComparer == null)
			{
				return false;
			}

			return delegateComparer(value, criterion);
		}

		public static bool InternComparatorString(IADValue value, ADPropertyCompareCriterion criterion)
		{
			if ((value == null) || (criterion == null))
			{
				return false;
			}

			ADValueString valueString = value as ADValueString;
			if (valueString == null)
			{
				return false;
			}

			ADValueString criterionValueString = criterion.PropertyValue as ADValueString;
			if ((criterionValueString == null) || criterionValueString.Empty)
			{
				return false;
			}

			// Further criterion values are ignored; an empty criterion list was rejected above.
			string strCriterionValue = criterionValueString[0].Trim();

			foreach (string valueItem in valueString)
			{
				string strValue = valueItem.Trim();
				switch (criterion.ComparsionType)
				{
					// This case tests case-insensitive equality of the whole trimmed string:
					// "Sales Dept " matches "sales dept", but "Sales Dept" does not match "sales".
					case EnumComparsionType.ct_StartsWithExact:
						{
							if (StringComparer.InvariantCultureIgnoreCase.Compare(strValue, strCriterionValue) == 0)
							{
								return true;
							}

							break;
						}

					// Case-insensitive substring test: "Sales Dept" contains "dept".
					case EnumComparsionType.ct_Contains:
						{
							string strValueLc = strValue.ToLowerInvariant();
							string strCritetionValueLc = strCriterionValue.ToLowerInvariant();

							if (strValueLc.IndexOf(strCritetionValueLc) >= 0)
							{
								return true;
							}

							break;
						}
				}
			}

			return false;
		}
	}
}
