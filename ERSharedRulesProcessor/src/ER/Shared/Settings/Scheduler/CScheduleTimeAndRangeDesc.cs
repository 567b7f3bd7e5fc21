using System;
using System.Collections.Generic;

namespace ER.Shared.Settings.Scheduler
{
	/// <summary>
	/// Common part of the recurring schedules: the dates the schedule runs between and the time of
	/// day it is active.
	/// </summary>
	[Serializable]
	public abstract class CScheduleTimeAndRangeDesc : IScheduleDesc
	{
		public enum EnumRangeType
		{
			NO_END_DATE,
			EXPLICIT_RANGE
		}

		public enum EnumTimeType
		{
			WHOLE_DAY,
			TIME_RANGE
		}

		private DateTime m_rangeStart = DateTime.Today;
		private DateTime m_rangeEnd = DateTime.Today;
		private EnumRangeType m_rangeType = EnumRangeType.NO_END_DATE;
		private TimeSpan m_timeStart = TimeSpan.Zero;
		private TimeSpan m_timeEnd = new TimeSpan(23, 59, 59);
		private EnumTimeType m_timeType = EnumTimeType.WHOLE_DAY;

		public DateTime RangeStart
		{
			get { return m_rangeStart; }
			set { m_rangeStart = value; }
		}

		/// <summary>
		/// Used only with EXPLICIT_RANGE.
		/// </summary>
		public DateTime RangeEnd
		{
			get { return m_rangeEnd; }
			set { m_rangeEnd = value; }
		}

		public EnumRangeType RangeType
		{
			get { return m_rangeType; }
			set { m_rangeType = value; }
		}

		/// <summary>
		/// Used only with TIME_RANGE.
		/// </summary>
		public TimeSpan TimeStart
		{
			get { return m_timeStart; }
			set { m_timeStart = value; }
		}

		public TimeSpan TimeEnd
		{
			get { return m_timeEnd; }
			set { m_timeEnd = value; }
		}

		public EnumTimeType TimeType
		{
			get { return m_timeType; }
			set { m_timeType = value; }
		}
	}

	/// <summary>
	/// Fires every Interval days counted from LastDayCheck, or on work days.
	/// </summary>
	[Serializable]
	public class CScheduleDailyDesc : CScheduleTimeAndRangeDesc
	{
		public enum EnumDailyTrigger
		{
			dt_Interval,
			dt_WorkDays
		}

		private EnumDailyTrigger m_trigger = EnumDailyTrigger.dt_Interval;
		private int m_iInterval = 1;
		private DateTime m_lastDayCheck = DateTime.Today;

		public EnumDailyTrigger Trigger
		{
			get { return m_trigger; }
			set { m_trigger = value; }
		}

		public int Interval
		{
			get { return m_iInterval; }
			set { m_iInterval = value; }
		}

		public DateTime LastDayCheck
		{
			get { return m_lastDayCheck; }
			set { m_lastDayCheck = value; }
		}
	}

	/// <summary>
	/// Fires on the listed days of the week.
	/// </summary>
	[Serializable]
	public class CScheduleWeeklyDesc : CScheduleTimeAndRangeDesc
	{
		private List<DayOfWeek> m_days = new List<DayOfWeek>();

		public List<DayOfWeek> Days
		{
			get { return m_days; }
		}
	}

	/// <summary>
	/// Fires on the listed days of the listed months.
	/// </summary>
	[Serializable]
	public class CScheduleMonthlyDesc : CScheduleTimeAndRangeDesc
	{
		private List<EnumMonths> m_months = new List<EnumMonths>();
		private List<EnumDays> m_days = new List<EnumDays>();

		public List<EnumMonths> Months
		{
			get { return m_months; }
		}

		public List<EnumDays> Days
		{
			get { return m_days; }
		}
	}

	/// <summary>
	/// Fires during the listed months.
	/// </summary>
	[Serializable]
	public class CScheduleYearlyDesc : CScheduleTimeAndRangeDesc
	{
		private List<EnumMonths> m_months = new List<EnumMonths>();

		public List<EnumMonths> Months
		{
			get { return m_months; }
		}
	}

	/// <summary>
	/// Months numbered as DateTime.Month numbers them.
	/// </summary>
	public enum EnumMonths
	{
		JANUARY = 1, FEBRUARY, MARCH, APRIL, MAY, JUNE,
		JULY, AUGUST, SEPTEMBER, OCTOBER, NOVEMBER, DECEMBER
	}

	/// <summary>
	/// Days of a month numbered as DateTime.Day numbers them; 0 is the month's last day, whatever
	/// its number.
	/// </summary>
	public enum EnumDays
	{
		LAST_DAY = 0,
		DAY_1, DAY_2, DAY_3, DAY_4, DAY_5, DAY_6, DAY_7, DAY_8, DAY_9, DAY_10,
		DAY_11, DAY_12, DAY_13, DAY_14, DAY_15, DAY_16, DAY_17, DAY_18, DAY_19, DAY_20,
		DAY_21, DAY_22, DAY_23, DAY_24, DAY_25, DAY_26, DAY_27, DAY_28, DAY_29, DAY_30,
		DAY_31
	}
}
