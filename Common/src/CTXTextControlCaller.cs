using System;
using System.Threading;
using C2Common;

namespace Common
{
	/// <summary>
	/// Represents a service for adding interruption option to static TXTextControl object instance.
	/// </summary>
	/// <remarks>
	/// This class stops those TX actions, which don't respond to cancellation request.
	/// </remarks>
	public class CTXTextControlCaller 
	{
		#region private static
		/// <summary>
		/// Default limit of one minute, shared by all instances and by ExecuteSingleAction.
		/// </summary>
		private static TimeSpan m_timeout = new TimeSpan(0,1,0);
		#endregion

        CSingleThreadAsynchronousCaller m_caller;
        private bool bErrorsOccured;

		public CTXTextControlCaller()
		{
			// The timeout is captured here, so changing Timeout later does not affect existing
			// instances.
			m_caller = new CSingleThreadAsynchronousCaller(m_timeout);
		}

        /// <summary>
        /// Allows to limit action execution time.
        /// </summary>
        /// <param name="action">Action to perform</param>
        /// <param name="param">Action's param</param>
        public void ExecuteAction(CSingleThreadAsynchronousCaller.CallerAction action, object param)
        {
            bool bResult = m_caller.ExecuteAction(action, param);
			// Only the first timeout of an instance throws; later timeouts return silently.
			if (bErrorsOccured == false && bResult == false)
            {
                bErrorsOccured = true;
                throw new CTxTextControlCallerException(
					string.Format("TxControl execution time {0} sec exceeded. Target '{1}' method '{2}' was stopped.",
					Timeout,
					action.Target ?? action.Method.DeclaringType,  
					action.Method.Name));
            }
        }

		public object ReturnValue
		{
			get 
			{
				if (m_caller == null)
					return null;
				return m_caller.ReturnValue;
			}
		}

		/// <summary>
		/// Allows to limit action execution time.
		/// </summary>
		/// <param name="action">Action to perform</param>
		/// <param name="param">Action's param</param>
		public static object ExecuteSingleAction(CAsynchronousCaller.AsynchronousAction action, object param)
		{
			CAsynchronousCaller caller = new CAsynchronousCaller(action, m_timeout);
			bool bResult = caller.Proceed(param);
			if (bResult == false)
			{
				throw new CTxTextControlCallerException(
					string.Format("TxControl execution time {0} sec exceeded. Target '{1}' method '{2}' was stopped.",
					Timeout,
					action.Target ?? action.Method.DeclaringType,
					action.Method.Name));
			}
			return caller.ReturnValue;
		}

        public void Dispose()
        {
            m_caller.Dispose();
        }

        static public int Timeout
        {
            get { return (int)m_timeout.TotalSeconds; }
            set 
            {
                // Negative values are ignored; zero is accepted.
                if (value < 0)
                    return;
                m_timeout = new TimeSpan(0, 0, value);
            }
        }
    }
}
