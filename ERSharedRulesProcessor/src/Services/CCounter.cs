/*
 * Provides thread-safe counters that may restart at 1 when a new day, month or year begins.
 * Increment bumps Value under a lock, and then lets the subclass compare lmt, the time of the
 * previous increment, with the current time before lmt is updated.
 */
using System;

namespace ER.Shared.RulesProcessor.Services
{
	public abstract class CCounter
	{
		private object m_syncRoot = new object();

		public long Value = 0;
		public DateTime lmt = DateTime.Now;

		protected abstract void PostIncrementValue();

		/// <summary>
		/// Example: a monthly counter at 7, last incremented on 31 January and incremented again on
		/// 1 February, goes to 8 and is then reset, returning 1.
		/// </summary>
		public long Increment()
		{
			lock (this.m_syncRoot)
			{
				this.Value++;
				PostIncrementValue();
				this.lmt = DateTime.Now;

				return this.Value;
			}
		}
	}

	public class CCounterNotReset : CCounter
	{
		protected override void PostIncrementValue()
		{
		}
	}

	public class CCounterUnique : CCounter
	{
		protected override void PostIncrementValue()
		{
		}
	}

	public class CCounterDaily : CCounter
	{
		/// <summary>
		/// Any change of calendar day since the previous increment, checked through day, month and
		/// year, restarts the count.
		/// </summary>
		protected override void PostIncrementValue()
		{
			DateTime dtNow = DateTime.Now;
			if (this.lmt.Day != dtNow.Day || this.lmt.Month != dtNow.Month || this.lmt.Year != dtNow.Year)
			{
				this.Value = 1;
			}
		}
	}

	public class CCounterMonthly : CCounter
	{
		protected override void PostIncrementValue()
		{
			DateTime dtNow = DateTime.Now;
			if (this.lmt.Month != dtNow.Month || this.lmt.Year != dtNow.Year)
			{
				this.Value = 1;
			}
		}
	}

	public class CCounterAnnually : CCounter
	{
		protected override void PostIncrementValue()
		{
			DateTime dtNow = DateTime.Now;
			if (this.lmt.Year != dtNow.Year)
			{
				this.Value = 1;
			}
		}
	}

	public class CCountersContainer
	{
		public CCounterNotReset notReset = new CCounterNotReset();
		public CCounterDaily daily = new CCounterDaily();
		public CCounterMonthly monthly = new CCounterMonthly();
		public CCounterAnnually annually = new CCounterAnnually();
		public CCounterUnique unique = new CCounterUnique();
	}
}
