using Common;

namespace ER.Shared.RulesProcessor.Services
{
	/// <summary>
	/// The counters the counter and unique-number fields take their values from.
	/// </summary>
	public class CServiceCounters : IService
	{
		private CCountersContainer m_counters = new CCountersContainer();

		public long IncrementWithoutReset()
		{
			return m_counters.notReset.Increment();
		}

		public long IncrementDaily()
		{
			return m_counters.daily.Increment();
		}

		public long IncrementMonthly()
		{
			return m_counters.monthly.Increment();
		}

		public long IncrementAnnually()
		{
			return m_counters.annually.Increment();
		}

		public long IncrementUnique()
		{
			return m_counters.unique.Increment();
		}

		#region IService Members

		public void Create(IServicesContainer parentContainer)
		{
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
