using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace C2Common
{
	/// <summary>
	/// Runs every action on one worker thread of its own, so objects bound to that thread can be
	/// used by later actions, and waits for each action no longer than the time limit.
	/// </summary>
	public class CSingleThreadAsynchronousCaller : IDisposable
	{
		public delegate object CallerAction(object param);

		private TimeSpan m_timeout;
		private Thread m_thread;
		private AutoResetEvent m_eventStart = new AutoResetEvent(false);
		private AutoResetEvent m_eventDone = new AutoResetEvent(false);
		private CallerAction m_action;
		private object m_param;
		private object m_returnValue;
		private Exception m_exception;
		private bool m_bStop;

		public CSingleThreadAsynchronousCaller(TimeSpan timeout)
		{
			m_timeout = timeout;
		}

		/// <summary>
		/// Gets the value returned by the last action that finished in time.
		/// </summary>
		public object ReturnValue
		{
			get { return m_returnValue; }
		}

		/// <summary>
		/// Runs the action on the worker thread. Returns false when the time limit passes; the
		/// worker is then aborted and the next action starts a new one. An exception of the action
		/// is thrown here.
		/// </summary>
		public bool ExecuteAction(CallerAction action, object param)
		{
			if (m_thread == null)
			{
				m_bStop = false;
				m_thread = new Thread(WorkerProc);
				m_thread.IsBackground = true;
				m_thread.Start();
			}

			m_action = action;
			m_param = param;
			m_returnValue = null;
			m_exception = null;
			m_eventDone.Reset();
			m_eventStart.Set();

			if (!m_eventDone.WaitOne(m_timeout))
			{
				m_thread.Abort();
				m_thread = null;
				return false;
			}

			if (m_exception != null)
			{
				ExceptionDispatchInfo.Capture(m_exception).Throw();
			}
			return true;
		}

		private void WorkerProc()
		{
			while (true)
			{
				m_eventStart.WaitOne();
				if (m_bStop)
				{
					return;
				}

				try
				{
					m_returnValue = m_action(m_param);
				}
				catch (ThreadAbortException)
				{
					throw;
				}
				catch (Exception ex)
				{
					m_exception = ex;
				}
				m_eventDone.Set();
			}
		}

		/// <summary>
		/// Stops the worker thread.
		/// </summary>
		public void Dispose()
		{
			if (m_thread != null)
			{
				m_bStop = true;
				m_eventStart.Set();
				m_thread = null;
			}
		}
	}
}
