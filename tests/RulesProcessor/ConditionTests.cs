/*
 * Checks which rules a sender-property condition selects, running a CRulesFinder with
 * CExecutorConditions against directory values cached in a CTestContext. Rule wraps one property
 * criterion in a named rule. Find sends a one-recipient message from the given sender through the
 * finder and joins the selected rule names with commas.
 */
using System.Collections.Generic;
using System.Linq;
using AD;
using ER.Shared.RulesProcessor;
using ER.Shared.RulesProcessor.Conditions;
using ER.Shared.Settings;
using ER.Shared.Settings.Conditions;
using Xunit;

namespace Tests.RulesProcessor
{
	public class CExecutorConditionsTests
	{
		/// <summary>
		/// An empty values array gives a criterion with no strings to compare, which is what
		/// emptyCriterion relies on.
		/// </summary>
		private static CRuleDesc Rule(string strName, string strProperty, EnumComparsionType type, params string[] values)
		{
			CRuleDesc rule = new CRuleDesc();
			rule.Name = strName;
			rule.Conditions.Add(new CRuleConditionDescSenderADProperty(strProperty, new ADPropertyCompareCriterion(new ADValueString(values), type)));
			return rule;
		}

		private static string Find(CTestContext context, CRuleDescContainer rules, string strSender)
		{
			CTestMessage message = new CTestMessage("r@x.com");
			message.Sender = new CTestPerson(strSender);
			CRulesFinder finder = new CRulesFinder(context, new CExecutorConditions(context), null);
			return string.Join(",", finder.FindRulesWithoutSplittingMessage(rules, message).Select(x => x.Name));
		}

		[Fact]
		public void PicksRulesWhoseSenderPropertyConditionHolds()
		{
			CTestContext context = new CTestContext();
			context.m_cache.Add("sender@x.com",
				new KeyValuePair<string, IADValue>("department", new ADValueString("Sales Europe ")),
				new KeyValuePair<string, IADValue>("memberOf", new ADValueString("Staff", "Managers")));

			CRuleDescContainer rules = new CRuleDescContainer();
			// The cached department has a trailing space and different casing, yet the expected
			// result keeps exact. So ct_StartsWithExact matches the whole value, ignoring case and
			// surrounding blanks, while exactPart's prefix alone does not match.
			rules.Add(Rule("exact", "department", EnumComparsionType.ct_StartsWithExact, " sales europe"));
			rules.Add(Rule("exactPart", "department", EnumComparsionType.ct_StartsWithExact, "Sales"));
			// The capitalised property name still finds department.
			rules.Add(Rule("contains", "Department", EnumComparsionType.ct_Contains, "EUROPE"));
			rules.Add(Rule("containsNot", "department", EnumComparsionType.ct_Contains, "Asia"));
			// Matching the second of the two memberOf values is enough.
			rules.Add(Rule("secondValue", "memberOf", EnumComparsionType.ct_StartsWithExact, "managers"));
			rules.Add(Rule("missingProperty", "title", EnumComparsionType.ct_Contains, ""));
			rules.Add(Rule("emptyCriterion", "department", EnumComparsionType.ct_Contains));

			Assert.Equal("exact,contains,secondValue", Find(context, rules, "sender@x.com"));
			// A sender with no cache entry matches nothing.
			Assert.Equal("", Find(context, rules, "unknown@x.com"));
		}

		[Fact]
		public void OtherValueKindsAndConditionsDoNotHold()
		{
			CTestContext context = new CTestContext();
			context.m_cache.Add("sender@x.com", new KeyValuePair<string, IADValue>("photo", new ADValueBinary(new byte[] { 1 })));
			CRuleDescContainer rules = new CRuleDescContainer();
			rules.Add(Rule("binary", "photo", EnumComparsionType.ct_Contains, ""));
			CRuleDesc other = new CRuleDesc();
			other.Conditions.Add(new CTestCondition("test", true));
			rules.Add(other);

			Assert.Equal("", Find(context, rules, "sender@x.com"));
		}
	}
}
