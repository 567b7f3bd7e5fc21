/*
 * Decides whether a daily schedule fires on a given date and leaves the answer in Result.
 */
using System;
using ER.Shared.Settings.Scheduler;

namespace ER.Shared.RulesProcessor.Scheduler
{
	class CDailyScheduler
	{
		public CDailyScheduler()
		{
		}

		public void Proceed(DateTime date, CScheduleDailyDesc desc)
		{
			// Reset on every call; a trigger type without a case here leaves it false.
			Result = false;
			switch (desc.Trigger)
			{
				case CScheduleDailyDesc.EnumDailyTrigger.dt_Interval:
					{
						// Whole days since the last firing, modulo Interval: with Interval 3 and a
						// last firing on Monday, Thursday gives 0 and fires, and LastDayCheck
						// moves to Thursday.
						TimeSpan count = (date.Date - desc.LastDayCheck.Date);
						int timeModuleValue = ((int)(count.TotalDays) % desc.Interval);

						if (timeModuleValue == 0)
						{
							desc.LastDayCheck = date;
							Result = true;
						}

						break;
					}

				case CScheduleDailyDesc.EnumDailyTrigger.dt_WorkDays:
					{
						if (date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday)
						{
							Result = true;
						}

						break;
					}
			}
		}

		public bool Result
		{
			get;
			private set;
		}
	}
}
