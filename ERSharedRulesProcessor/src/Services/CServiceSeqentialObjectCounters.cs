using System;
using System.Collections.Generic;
using Common;

namespace ER.Shared.RulesProcessor.Services
{
	/// <summary>
	/// Position of each folder's sequential rotation. Reading marks the folder; the marked folders
	/// move on by one when the next template begins, so one template shows one file per folder.
	/// </summary>
	public class CServiceSeqentialObjectCounters : IService
	{
		private object m_syncRoot = new object();
		private Dictionary<string, int> m_counters = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		private HashSet<string> m_setRead = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		public int GetCounterValue(string strFolderPath)
		{
			lock (m_syncRoot)
			{
				int iValue = 0;
				m_counters.TryGetValue(strFolderPath, out iValue);
				m_setRead.Add(strFolderPath);
				return iValue;
			}
		}

		public void ResetCounterValue(string strFolderPath)
		{
			lock (m_syncRoot)
			{
				m_counters[strFolderPath] = 0;
			}
		}

		/// <summary>
		/// Moves each folder read since the last call on by one.
		/// </summary>
		public void AdvanceReadCounters()
		{
			lock (m_syncRoot)
			{
				foreach (string strFolderPath in m_setRead)
				{
					int iValue = 0;
					m_counters.TryGetValue(strFolderPath, out iValue);
					m_counters[strFolderPath] = iValue + 1;
				}
				m_setRead.Clear();
			}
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
