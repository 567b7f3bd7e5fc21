using System;
using System.Collections.Generic;

namespace ER.Shared.Settings.Scheduler
{
	/// <summary>
	/// Schedule made of date ranges; a time point inside any of them is in the schedule.
	/// </summary>
	[Serializable]
	public class CScheduleSimpleFromToDesc : List<CRuleDateRange>, IScheduleDesc
	{
	}

	/// <summary>
	/// Range of time points with both ends included.
	/// </summary>
	[Serializable]
	public class CRuleDateRange
	{
		private DateTime m_start;
		private DateTime m_end;

		public CRuleDateRange(DateTime start, DateTime end)
		{
			m_start = start;
			m_end = end;
		}

		public DateTime Start
		{
			get { return m_start; }
			set { m_start = value; }
		}

		public DateTime End
		{
			get { return m_end; }
			set { m_end = value; }
		}

		public bool ContainsTimePoint(DateTime timePoint)
		{
			return (timePoint >= m_start) && (timePoint <= m_end);
		}
	}
}
