/*
 * Decides whether a point in time falls within a rule schedule. Proceed resets Result to false and
 * stores the time in m_dateToCheck. When the description is a CScheduleTimeAndRangeDesc, it first
 * applies the shared date-range and time-of-day limits, then dispatches on the description's
 * runtime type to one of the private Proceed overloads, each of which may set Result. Daily and
 * weekly checks go to helper schedulers created on first use and reused afterwards. Because the
 * answer lives in Result, callers read it right after Proceed.
 */
using System;
using ER.Shared.RulesProcessor.Scheduler;
using Common;
using ER.Shared.Settings.Scheduler;
using ER.Shared.Settings;
using C2Common;
using C2Common.Multimethods;

namespace ER.Shared.RulesProcessor.Services
{
    public class CServiceScheduler : IService
    {
        private CDailyScheduler m_dailyScheduler;
        private CWeeklyScheduler m_weeklyScheduler;

        private IServicesContainer m_parentContainer = null;

        /// <summary>
        /// Maps each concrete schedule description type to the matching private Proceed overload;
        /// the constructor registers all five.
        /// </summary>
        private CMethodsContainer<IScheduleDesc> m_multimethods = new CMethodsContainer<IScheduleDesc>();
        private DateTime m_dateToCheck = DateTime.Now;


        public CServiceScheduler()
        {
            m_multimethods.Add(new CMethodPtr<CScheduleSimpleFromToDesc, IScheduleDesc>(this.Proceed));
            m_multimethods.Add(new CMethodPtr<CScheduleDailyDesc, IScheduleDesc>(this.Proceed));
            m_multimethods.Add(new CMethodPtr<CScheduleMonthlyDesc, IScheduleDesc>(this.Proceed));
            m_multimethods.Add(new CMethodPtr<CScheduleWeeklyDesc, IScheduleDesc>(this.Proceed));
            m_multimethods.Add(new CMethodPtr<CScheduleYearlyDesc, IScheduleDesc>(this.Proceed));
        }


        public bool Result
        { get; private set; }


        public void Proceed(IScheduleDesc desc, DateTime dateToCheck)
        {
            this.Result = false;
            m_dateToCheck = dateToCheck;

            // If the shared limits fail, Result stays false and the type-specific check is
            // skipped.
            if (CheckTimeAndRange(desc as CScheduleTimeAndRangeDesc) == false)
            {
                return ;
            }

            m_multimethods.Invoke(desc);
        }

        /// <summary>
        /// Range checks compare dates only, so the whole start and end days lie inside the range,
        /// and the end is enforced only for EXPLICIT_RANGE. The time window is inclusive at both
        /// ends: with 09:00 to 18:00, 18:00:00 passes and 18:00:01 fails.
        /// </summary>
        private bool CheckTimeAndRange(CScheduleTimeAndRangeDesc desc)
        {
            // Если расписания на день/неделю/месяц/год нет, то оно не должно влиять на результат
            if (desc == null)
            {
                return true;
            }

            // Выходим за начало диапазона
            if (m_dateToCheck.Date < desc.RangeStart.Date)
            {
                return false;
            }

            if (desc.RangeType == CScheduleTimeAndRangeDesc.EnumRangeType.EXPLICIT_RANGE)
            {
                // Выходим за конец диапазона
                if (m_dateToCheck.Date > desc.RangeEnd.Date)
                {
                    return false;
                }
            }

            if (desc.TimeType == CScheduleTimeAndRangeDesc.EnumTimeType.TIME_RANGE)
            {
                // Выходим за начало или конец интервала контроля времени
                if (m_dateToCheck.TimeOfDay < desc.TimeStart ||
                    m_dateToCheck.TimeOfDay > desc.TimeEnd)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Result becomes true at the first date range containing the time; with no ranges, or none
        /// containing it, Result stays false.
        /// </summary>
        private void Proceed(CScheduleSimpleFromToDesc desc)
        {
            foreach (CRuleDateRange dateRange in desc)
            {
                if (dateRange.ContainsTimePoint(m_dateToCheck))
                {
                    this.Result = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Reuses one CDailyScheduler across calls and copies its Result.
        /// </summary>
        private void Proceed(CScheduleDailyDesc desc)
        {
            if (m_dailyScheduler == null)
            {
                m_dailyScheduler = new CDailyScheduler();
            }

            m_dailyScheduler.Proceed(m_dateToCheck, desc);
            this.Result = m_dailyScheduler.Result;
        }

        /// <summary>
        /// The month must be one of desc.Months, and the day must match a listed day number or, for
        /// LAST_DAY, be the month's last day. The casts compare the enum values directly with the
        /// DateTime.Month and DateTime.Day numbers.
        /// </summary>
        private void Proceed(CScheduleMonthlyDesc desc)
        {
            #region

            bool bMonthRight = false;
            foreach (EnumMonths month in desc.Months)
            {
                if (m_dateToCheck.Month != (int)month)
                {
                    continue;
                }

                bMonthRight = true;
                break;
            }

            bool bDayRight = false;
            foreach (EnumDays day in desc.Days)
            {
                if (day != EnumDays.LAST_DAY)
                {
                    if (m_dateToCheck.Day != (int)day)
                    {
                        continue;
                    }

                    bDayRight = true;
                    break;
                }

                int iNumOfDaysInMonth = 31;
                if (m_dateToCheck.Month == (int)EnumMonths.APRIL ||
                    m_dateToCheck.Month == (int)EnumMonths.JUNE ||
                    m_dateToCheck.Month == (int)EnumMonths.SEPTEMBER ||
                    m_dateToCheck.Month == (int)EnumMonths.NOVEMBER)
                {
                    iNumOfDaysInMonth = 30;
                }
                if (m_dateToCheck.Month == (int)EnumMonths.FEBRUARY)
                {
                    // Gregorian leap rule: 2024 and 2000 give 29 days, while 1900 and 2023 give
                    // 28, so LAST_DAY in February 2023 matches only the 28th.
                    if ((m_dateToCheck.Year % 4 == 0 && m_dateToCheck.Year % 100 != 0) ||
                        m_dateToCheck.Year % 400 == 0)
                    {
                        iNumOfDaysInMonth = 29;
                    }
                    else
                    {
                        iNumOfDaysInMonth = 28;
                    }
                }

                if (m_dateToCheck.Day == iNumOfDaysInMonth)
                {
                    bDayRight = true;
                }
            }

            this.Result = (bMonthRight == false) ? false : bDayRight;

            #endregion
        }


        private void Proceed(CScheduleWeeklyDesc desc)
        {
            if (m_weeklyScheduler == null)
            {
                m_weeklyScheduler = new CWeeklyScheduler();
            }

            m_weeklyScheduler.Proceed(m_dateToCheck, desc);
            this.Result = m_weeklyScheduler.Result;
        }

        /// <summary>
        /// Any day of a listed month matches; an empty month list leaves Result false.
        /// </summary>
        private void Proceed(CScheduleYearlyDesc desc)
        {
            #region

            foreach (EnumMonths month in desc.Months)
            {
                if (m_dateToCheck.Month == (int)month)
                {
                    this.Result = true;
                    return;
                }
            }

            #endregion
        }


        #region IService Members

        public void Create(IServicesContainer parentContainer)
        {
            m_parentContainer = parentContainer;
        }

        public void Reset()
        {
        }

        public bool KillAfterSettingsChange
        {
            get { return false; }
        }

        #endregion
    }
}
