using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace C2Common
{
	/// <summary>
	/// Runs one action on a thread of its own and waits for it no longer than the time limit.
	/// </summary>
	public class CAsynchronousCaller
	{
		public delegate object AsynchronousAction(object param);

		private AsynchronousAction m_action;
		private TimeSpan m_timeout;
		private object m_returnValue;
		private Exception m_exception;

		public CAsynchronousCaller(AsynchronousAction action, TimeSpan timeout)
		{
			m_action = action;
			m_timeout = timeout;
		}

		/// <summary>
		/// Gets the value the action returned.
		/// </summary>
		public object ReturnValue
		{
			get { return m_returnValue; }
		}

		/// <summary>
		/// Returns false when the time limit passes; the thread is then aborted. An exception of
		/// the action is thrown here.
		/// </summary>
		public bool Proceed(object param)
		{
			Thread thread = new Thread(delegate()
			{
				try
				{
					m_returnValue = m_action(param);
				}
				catch (ThreadAbortException)
				{
				}
				catch (Exception ex)
				{
					m_exception = ex;
				}
			});
			thread.IsBackground = true;
			thread.Start();

			if (!thread.Join(m_timeout))
			{
				thread.Abort();
				return false;
			}

			if (m_exception != null)
			{
				ExceptionDispatchInfo.Capture(m_exception).Throw();
			}
			return true;
		}
	}
}
