using System;
using System.IO;
using System.Xml.Serialization;
using Common;

namespace ER.Shared.RulesProcessor.Services
{
	/// <summary>
	/// The counters the counter and unique-number fields take their values from. They are kept in
	/// Counters.xml in the product's application-data folder: read in Create and written after
	/// each increment, so they go on after a restart.
	/// </summary>
	public class CServiceCounters : IService
	{
		private static readonly XmlSerializer m_serializer = new XmlSerializer(typeof(CCountersContainer));

		private CCountersContainer m_counters = new CCountersContainer();
		private string m_strFilePath;

		public long IncrementWithoutReset()
		{
			return Store(m_counters.notReset.Increment());
		}

		public long IncrementDaily()
		{
			return Store(m_counters.daily.Increment());
		}

		public long IncrementMonthly()
		{
			return Store(m_counters.monthly.Increment());
		}

		public long IncrementAnnually()
		{
			return Store(m_counters.annually.Increment());
		}

		public long IncrementUnique()
		{
			return Store(m_counters.unique.Increment());
		}

		/// <summary>
		/// Writes all counters and gives back the value.
		/// </summary>
		private long Store(long lValue)
		{
			lock (m_counters)
			{
				using (FileStream stream = File.Create(m_strFilePath))
				{
					m_serializer.Serialize(stream, m_counters);
				}
			}
			return lValue;
		}

		#region IService Members

		/// <summary>
		/// A missing or unreadable file starts the counters at 0.
		/// </summary>
		public void Create(IServicesContainer parentContainer)
		{
			IServiceCommonConfig serviceConfig = parentContainer.FindService<IServiceCommonConfig>();
			string strFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), serviceConfig.ProductName);
			Directory.CreateDirectory(strFolder);
			m_strFilePath = Path.Combine(strFolder, "Counters.xml");
			try
			{
				using (FileStream stream = File.OpenRead(m_strFilePath))
				{
					m_counters = (CCountersContainer)m_serializer.Deserialize(stream);
				}
			}
			catch (Exception)
			{
			}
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
