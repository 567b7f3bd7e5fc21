/*
 * Tests how CRulesFinder selects rules for a message. Test conditions carry a fixed result or a
 * predicate, and CTestExecutor's m_evaluated lists the conditions it evaluated, in order. Rule
 * builds a named rule, Find runs selection without splitting, and Names joins rule names. The
 * tests cover the processing trace written to the message, short-circuiting of AND and OR chains,
 * stop flags, schedules, the selection hook, splitting recipients into rule sets, and order-free
 * rule set lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ER.Shared.RulesProcessor;
using ER.Shared.Settings;
using ER.Shared.Settings.Scheduler;
using Xunit;

namespace Tests.RulesProcessor
{
	public class CRulesFinderTests
	{
		private CTestContext m_context = new CTestContext();
		/// <summary>
		/// xUnit builds a new instance for each test and each theory row, so m_evaluated starts
		/// empty every time.
		/// </summary>
		private CTestExecutor m_executor = new CTestExecutor();

		private static CRuleDesc Rule(string strName, params CTestCondition[] conditions)
		{
			CRuleDesc rule = new CRuleDesc();
			rule.Name = strName;
			rule.Conditions.AddRange(conditions);
			return rule;
		}

		private IList<CRuleDesc> Find(CRuleDescContainer rules, CTestMessage message)
		{
			return new CRulesFinder(m_context, m_executor, null).FindRulesWithoutSplittingMessage(rules, message);
		}

		private static string Names(IEnumerable<CRuleDesc> rules)
		{
			return string.Join(",", rules.Select(x => x.Name));
		}

		[Fact]
		public void PicksRulesWhoseConditionsHoldAndTracesEachRule()
		{
			CRuleDescContainer rules = new CRuleDescContainer();
			// A rule without conditions is selected.
			rules.Add(Rule("always"));
			rules.Add(Rule("met", new CTestCondition("c1", true)));
			rules.Add(Rule("failed", new CTestCondition("c2", false)));
			CRuleDesc inactive = Rule("inactive");
			inactive.Active = false;
			rules.Add(inactive);
			CRuleDesc vetoed = Rule("vetoed");
			// One holding exception vetoes the rule even though another exception fails.
			vetoed.Exceptions.Add(new CTestCondition("e0", false));
			vetoed.Exceptions.Add(new CTestCondition("e1", true));
			rules.Add(vetoed);
			CRuleDesc notVetoed = Rule("notVetoed");
			notVetoed.Exceptions.Add(new CTestCondition("e2", false));
			rules.Add(notVetoed);

			CTestMessage message = new CTestMessage("a@x.com");
			Assert.Equal("always,met,notVetoed", Names(Find(rules, message)));

			// Every rule, inactive ones included, gets a trace entry in container order, and
			// SelectedForProcessing marks the ones returned.
			Assert.Equal(new[] { "always", "met", "failed", "inactive", "vetoed", "notVetoed" }, message.ProcessingTrace.Select(x => x.Name));
			Assert.Equal(new[] { true, true, false, false, false, true }, message.ProcessingTrace.Select(x => x.SelectedForProcessing));
			Assert.Equal(rules[1].ID, message.ProcessingTrace[1].ID);
			// For vetoed, both the empty condition tree and the exception tree succeeded, and the
			// exception is what rejected it. notVetoed's exception tree failed.
			Assert.True(message.ProcessingTrace[4].TreeConditions.Succeeded);
			Assert.True(message.ProcessingTrace[4].TreeExceptions.Succeeded);
			Assert.False(message.ProcessingTrace[5].TreeExceptions.Succeeded);
		}

		[Theory]
		[InlineData(true, new[] { true, false, true }, false, "a,b")]
		[InlineData(true, new[] { true, true }, true, "a,b")]
		[InlineData(false, new[] { false, true, false }, true, "a,b")]
		[InlineData(false, new[] { false, false }, false, "a,b")]
		public void ChainsShortCircuit(bool bAndMode, bool[] results, bool bExpected, string strEvaluated)
		{
			// Conditions are named a, b, c in order, so the evaluated list shows where evaluation
			// stopped. AND mode stops at the first false and OR mode at the first true. For
			// example, true,false,true stops at b with false, so every row evaluates only a and b.
			CRuleDesc rule = Rule("r", results.Select((b, i) => new CTestCondition(((char)('a' + i)).ToString(), b)).ToArray());
			rule.Conditions.AndMode = bAndMode;
			CRuleDescContainer rules = new CRuleDescContainer();
			rules.Add(rule);

			CTestMessage message = new CTestMessage("a@x.com");
			Assert.Equal(bExpected, Find(rules, message).Count == 1);
			Assert.Equal(strEvaluated, string.Join(",", m_executor.m_evaluated));
			Assert.Equal(bAndMode, message.ProcessingTrace[0].TreeConditions.AndMode);
		}

		[Fact]
		public void StopFlagsEndTheSearch()
		{
			CRuleDescContainer rules = new CRuleDescContainer();
			CRuleDesc skipped = Rule("skipped", new CTestCondition("c", false));
			rules.Add(skipped);
			CRuleDesc applied = Rule("applied");
			rules.Add(applied);
			rules.Add(Rule("last"));

			// Without stop flags the failing first rule is simply passed over.
			Assert.Equal("applied,last", Names(Find(rules, new CTestMessage())));

			applied.ProcessingOptionsIfApplied.StopProcessingAfterMe = true;
			CTestMessage message = new CTestMessage();
			// Stopping after the applied rule leaves last unevaluated, so the trace holds only
			// skipped and applied.
			Assert.Equal("applied", Names(Find(rules, message)));
			Assert.Equal(2, message.ProcessingTrace.Count);

			// applied keeps its flag, but the search now ends at the first rule, which fails and
			// leaves nothing selected.
			skipped.ProcessingOptionsIfSkipped.StopProcessingAfterMe = true;
			message = new CTestMessage();
			Assert.Empty(Find(rules, message));
			Assert.Single(message.ProcessingTrace);
		}

		[Fact]
		public void ScheduleOutsideItsRangeSkipsTheRule()
		{
			CRuleDesc rule = Rule("scheduled");
			CScheduleSimpleFromToDesc desc = new CScheduleSimpleFromToDesc();
			// The range spans one month: the first message time falls inside it and the second, a
			// month later, outside.
			desc.Add(new CRuleDateRange(new DateTime(2030, 1, 1), new DateTime(2030, 1, 31)));
			rule.Schedule.Desc = desc;
			rule.Schedule.Active = true;
			CRuleDescContainer rules = new CRuleDescContainer();
			rules.Add(rule);

			CTestMessage message = new CTestMessage();
			message.MessageTime = new DateTime(2030, 1, 15);
			Assert.Single(Find(rules, message));
			message.MessageTime = new DateTime(2030, 2, 15);
			Assert.Empty(Find(rules, message));
			// A message without a time is checked against now, which is outside the range.
			message.MessageTime = DateTime.MinValue;
			Assert.Empty(Find(rules, message));
		}

		private class CVetoingFinder : CRulesFinder
		{
			public CVetoingFinder(IRulesProcessorContext context, CTestExecutor executor) : base(context, executor, null) { }
			/// <summary>
			/// Returning false keeps a rule out of the result even when its conditions hold.
			/// </summary>
			protected override bool BeforeRuleSelectedForProcessing(CRuleDesc rule)
			{
				return rule.Name != "vetoed";
			}
		}

		[Fact]
		public void HookCanVetoARule()
		{
			CRuleDescContainer rules = new CRuleDescContainer();
			rules.Add(Rule("vetoed"));
			rules.Add(Rule("kept"));
			CTestMessage message = new CTestMessage();
			Assert.Equal("kept", Names(new CVetoingFinder(m_context, m_executor).FindRulesWithoutSplittingMessage(rules, message)));
			Assert.False(message.ProcessingTrace[0].SelectedForProcessing);
		}

		[Fact]
		public void SplittingGroupsRecipientsWithEqualRuleSets()
		{
			// The predicates read the first recipient, so the expectations rely on each recipient
			// being tested on its own when the message is split.
			Func<IMessage, bool> toA = m => m.Recipients[0].Address.SmtpAddress.StartsWith("a");
			Func<IMessage, bool> notB = m => !m.Recipients[0].Address.SmtpAddress.StartsWith("b");
			CRuleDescContainer rules = new CRuleDescContainer();
			rules.Add(Rule("1"));
			rules.Add(Rule("2", new CTestCondition("notB", notB)));
			rules.Add(Rule("3", new CTestCondition("toA", toA)));

			CTestMessage message = new CTestMessage("a@x.com", "b@x.com", "c@x.com", "d@x.com");
			IList<CRulesSet> sets = new CRulesFinder(m_context, m_executor, null).FindRulesWithSplittingMessage(rules, message);

			// a meets all three rules and b fails notB. c and d both meet 1 and 2, so they share
			// one set. Sets follow the order of their first recipient.
			Assert.Equal(new[] { "1;2;3;", "1;", "1;2;" }, sets.Select(x => x.Rules.ToString()));
			Assert.Equal(new[] { "a@x.com" }, sets[0].Recipients.Select(x => x.Address.SmtpAddress));
			Assert.Equal(new[] { "c@x.com", "d@x.com" }, sets[2].Recipients.Select(x => x.Address.SmtpAddress));
		}

		[Fact]
		public void RuleSetsMatchInAnyOrder()
		{
			CRuleDesc a = Rule("a"), b = Rule("b"), c = Rule("c");
			CRulesSetsCollection collection = new CRulesSetsCollection();
			collection.Add(new CRulesSet(new CRulesVector(new[] { a, b })));

			// Lookup ignores rule order but needs exactly the same rules; a subset or a different
			// rule gives null.
			Assert.Same(collection[0], collection.FindRulesSet(new CRulesVector(new[] { b, a })));
			Assert.Null(collection.FindRulesSet(new CRulesVector(new[] { a })));
			Assert.Null(collection.FindRulesSet(new CRulesVector(new[] { a, c })));
		}
	}
}
