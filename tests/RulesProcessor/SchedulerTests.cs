/*
 * Runs CServiceScheduler against each kind of schedule description: a test builds a description,
 * calls Proceed for one moment and reads the boolean Result left behind. Descriptions are changed
 * between calls inside a test, so later assertions see every setting added before them, and the
 * daily case reads back the LastDayCheck that Proceed writes.
 */
using System;
using ER.Shared.RulesProcessor.Services;
using ER.Shared.Settings.Scheduler;
using Xunit;

namespace Tests.RulesProcessor
{
	public class CServiceSchedulerTests
	{
		private CServiceScheduler m_scheduler = new CServiceScheduler();

		/// <summary>
		/// The scheduler keeps its answer in Result rather than returning it, so Result is read
		/// straight after each call.
		/// </summary>
		private bool Proceed(IScheduleDesc desc, DateTime date)
		{
			m_scheduler.Proceed(desc, date);
			return m_scheduler.Result;
		}

		[Fact]
		public void FromToScheduleHoldsInsideAnyRange()
		{
			CScheduleSimpleFromToDesc desc = new CScheduleSimpleFromToDesc();
			desc.Add(new CRuleDateRange(new DateTime(2030, 1, 1), new DateTime(2030, 1, 10, 12, 0, 0)));
			desc.Add(new CRuleDateRange(new DateTime(2030, 3, 1), new DateTime(2030, 3, 2)));
			// The range end holds to the second: noon on its last day matches, one second later
			// does not, and a description with no ranges matches nothing.
			Assert.True(Proceed(desc, new DateTime(2030, 1, 10, 12, 0, 0)));
			Assert.False(Proceed(desc, new DateTime(2030, 1, 10, 12, 0, 1)));
			Assert.True(Proceed(desc, new DateTime(2030, 3, 1, 8, 0, 0)));
			Assert.False(Proceed(new CScheduleSimpleFromToDesc(), new DateTime(2030, 3, 1)));
		}

		[Fact]
		public void RangeAndTimeOfDayLimitRecurringSchedules()
		{
			CScheduleWeeklyDesc desc = new CScheduleWeeklyDesc();
			desc.Days.AddRange(new[] { DayOfWeek.Monday, DayOfWeek.Wednesday });
			desc.RangeStart = new DateTime(2030, 1, 7);
			// RangeStart falls on a Monday; the Monday a week earlier fails because it precedes
			// the range, and 23:00 holds because no time window is set yet.
			Assert.False(Proceed(desc, new DateTime(2029, 12, 31)));
			Assert.True(Proceed(desc, new DateTime(2030, 1, 7, 23, 0, 0)));
			Assert.False(Proceed(desc, new DateTime(2030, 1, 8)));
			// Before RangeType is set, a Wednesday a year later still matches, so the default
			// range has no end.
			Assert.True(Proceed(desc, new DateTime(2031, 1, 1)));

			desc.RangeType = CScheduleTimeAndRangeDesc.EnumRangeType.EXPLICIT_RANGE;
			desc.RangeEnd = new DateTime(2030, 1, 9);
			// RangeEnd is compared by day: 22:00 on the end day matches, the next Monday does not.
			Assert.True(Proceed(desc, new DateTime(2030, 1, 9, 22, 0, 0)));
			Assert.False(Proceed(desc, new DateTime(2030, 1, 14)));

			desc.TimeType = CScheduleTimeAndRangeDesc.EnumTimeType.TIME_RANGE;
			desc.TimeStart = new TimeSpan(9, 0, 0);
			desc.TimeEnd = new TimeSpan(17, 0, 0);
			Assert.True(Proceed(desc, new DateTime(2030, 1, 7, 17, 0, 0)));
			Assert.False(Proceed(desc, new DateTime(2030, 1, 7, 8, 59, 0)));
			Assert.False(Proceed(desc, new DateTime(2030, 1, 7, 17, 0, 1)));
		}

		[Fact]
		public void DailyIntervalCountsFromTheLastDayItFired()
		{
			CScheduleDailyDesc desc = new CScheduleDailyDesc();
			desc.RangeStart = new DateTime(2030, 1, 1);
			desc.Interval = 3;
			desc.LastDayCheck = new DateTime(2030, 1, 1);
			// Two days after LastDayCheck fails, while three days holds and moves LastDayCheck to
			// that exact moment.
			Assert.False(Proceed(desc, new DateTime(2030, 1, 3)));
			Assert.True(Proceed(desc, new DateTime(2030, 1, 4, 10, 0, 0)));
			Assert.Equal(new DateTime(2030, 1, 4, 10, 0, 0), desc.LastDayCheck);
			Assert.False(Proceed(desc, new DateTime(2030, 1, 6)));
			// This matches at midnight, under 72 hours after the 10:00 match, so the interval
			// counts calendar days rather than elapsed time.
			Assert.True(Proceed(desc, new DateTime(2030, 1, 7)));
		}

		[Theory]
		[InlineData(2030, 1, 11, true)]
		[InlineData(2030, 1, 12, false)]
		[InlineData(2030, 1, 13, false)]
		public void DailyWorkDaysSkipWeekends(int iYear, int iMonth, int iDay, bool bExpected)
		{
			CScheduleDailyDesc desc = new CScheduleDailyDesc();
			desc.RangeStart = new DateTime(2030, 1, 1);
			desc.Trigger = CScheduleDailyDesc.EnumDailyTrigger.dt_WorkDays;
			Assert.Equal(bExpected, Proceed(desc, new DateTime(iYear, iMonth, iDay)));
		}

		/// <summary>
		/// LAST_DAY follows leap years: February 2032 has 29 days, February 2100 only 28 because
		/// century years need divisibility by 400; May 30 is neither the 15th nor May's last day.
		/// </summary>
		[Theory]
		[InlineData(2032, 2, 29, true)]
		[InlineData(2100, 2, 28, true)]
		[InlineData(2030, 5, 30, false)]
		[InlineData(2030, 5, 15, true)]
		public void MonthlyMatchesListedDaysAndTheLastDay(int iYear, int iMonth, int iDay, bool bExpected)
		{
			CScheduleMonthlyDesc desc = new CScheduleMonthlyDesc();
			desc.RangeStart = new DateTime(1999, 1, 1);
			desc.Months.AddRange(new[] { EnumMonths.FEBRUARY, EnumMonths.APRIL, EnumMonths.MAY });
			desc.Days.AddRange(new[] { EnumDays.LAST_DAY, EnumDays.DAY_15 });
			Assert.Equal(bExpected, Proceed(desc, new DateTime(iYear, iMonth, iDay)));
		}

		[Fact]
		public void YearlyMatchesListedMonths()
		{
			CScheduleYearlyDesc desc = new CScheduleYearlyDesc();
			desc.RangeStart = new DateTime(2030, 1, 1);
			desc.Months.Add(EnumMonths.DECEMBER);
			Assert.True(Proceed(desc, new DateTime(2030, 12, 31)));
			Assert.False(Proceed(desc, new DateTime(2030, 11, 30)));
		}
	}
}
