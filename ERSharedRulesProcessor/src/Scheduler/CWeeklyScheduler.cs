using System;
using ER.Shared.Settings.Scheduler;

namespace ER.Shared.RulesProcessor.Scheduler
{
	class CWeeklyScheduler
	{
		public CWeeklyScheduler()
		{
		}

		/// <summary>
		/// Fires when the date falls on one of the listed days of the week.
		/// </summary>
		public void Proceed(DateTime date, CScheduleWeeklyDesc desc)
		{
			Result = desc.Days.Contains(date.DayOfWeek);
		}

		public bool Result
		{
			get;
			private set;
		}
	}
}
