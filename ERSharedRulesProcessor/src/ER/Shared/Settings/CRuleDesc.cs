using System;
using System.Collections.Generic;
using ER.Shared.Settings.Actions;
using ER.Shared.Settings.Scheduler;

namespace ER.Shared.Settings
{
	/// <summary>
	/// One rule: when it applies (schedule, conditions, exceptions), what it does (actions) and
	/// whether processing goes on after it.
	/// </summary>
	[Serializable]
	public class CRuleDesc
	{
		private string m_strName = "";
		private Guid m_id = Guid.NewGuid();
		private bool m_bActive = true;
		private CRuleSchedule m_schedule = new CRuleSchedule();
		private CRuleConditionsContainer m_conditions = new CRuleConditionsContainer();
		private CRuleConditionsContainer m_exceptions = new CRuleConditionsContainer { AndMode = false };
		private CRuleProcessingOptions m_optionsIfApplied = new CRuleProcessingOptions();
		private CRuleProcessingOptions m_optionsIfSkipped = new CRuleProcessingOptions();
		private List<IRuleActionDesc> m_actions = new List<IRuleActionDesc>();

		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		public Guid ID
		{
			get { return m_id; }
		}

		public bool Active
		{
			get { return m_bActive; }
			set { m_bActive = value; }
		}

		public CRuleSchedule Schedule
		{
			get { return m_schedule; }
		}

		/// <summary>
		/// Conditions that must be met for the rule to apply.
		/// </summary>
		public CRuleConditionsContainer Conditions
		{
			get { return m_conditions; }
		}

		/// <summary>
		/// Conditions any of which, when met, keep the rule from applying.
		/// </summary>
		public CRuleConditionsContainer Exceptions
		{
			get { return m_exceptions; }
		}

		public CRuleProcessingOptions ProcessingOptionsIfApplied
		{
			get { return m_optionsIfApplied; }
		}

		public CRuleProcessingOptions ProcessingOptionsIfSkipped
		{
			get { return m_optionsIfSkipped; }
		}

		/// <summary>
		/// What the rule does to the messages it applies to.
		/// </summary>
		public List<IRuleActionDesc> Actions
		{
			get { return m_actions; }
		}
	}

	/// <summary>
	/// The rule's schedule; an inactive schedule does not limit the rule.
	/// </summary>
	[Serializable]
	public class CRuleSchedule
	{
		private bool m_bActive = false;
		private IScheduleDesc m_desc;

		public bool Active
		{
			get { return m_bActive; }
			set { m_bActive = value; }
		}

		public IScheduleDesc Desc
		{
			get { return m_desc; }
			set { m_desc = value; }
		}
	}

	/// <summary>
	/// What happens to the rules after this one.
	/// </summary>
	[Serializable]
	public class CRuleProcessingOptions
	{
		private bool m_bStopProcessingAfterMe = false;

		public bool StopProcessingAfterMe
		{
			get { return m_bStopProcessingAfterMe; }
			set { m_bStopProcessingAfterMe = value; }
		}
	}
}
