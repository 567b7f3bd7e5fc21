using System;
using System.Collections.Generic;

namespace ER.Shared.RulesProcessor.Trace
{
	/// <summary>
	/// What the processing of one message decided, a rule at a time, in the order the rules were
	/// checked.
	/// </summary>
	public class CProcessingTrace : List<CTraceItemRule>
	{
		public CTraceItemRule AddRule(string strName, Guid id)
		{
			CTraceItemRule item = new CTraceItemRule(strName, id);
			Add(item);
			return item;
		}
	}

	/// <summary>
	/// Trace of one rule: whether it was selected, and how its conditions and exceptions came out.
	/// </summary>
	public class CTraceItemRule
	{
		private CTraceConditions m_treeConditions = new CTraceConditions();
		private CTraceConditions m_treeExceptions = new CTraceConditions();

		public CTraceItemRule(string strName, Guid id)
		{
			Name = strName;
			ID = id;
		}

		public string Name { get; private set; }

		public Guid ID { get; private set; }

		public bool SelectedForProcessing { get; set; }

		public CTraceConditions TreeConditions
		{
			get { return m_treeConditions; }
		}

		public CTraceConditions TreeExceptions
		{
			get { return m_treeExceptions; }
		}
	}

	/// <summary>
	/// Trace of a conditions container: its mode and its result.
	/// </summary>
	public class CTraceConditions
	{
		public bool AndMode { get; set; }

		public bool Succeeded { get; set; }
	}
}
