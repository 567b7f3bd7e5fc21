using System;
using System.Threading;

namespace C2Common
{
	/// <summary>
	/// Runs an action later, on a thread pool thread, and does not wait for it.
	/// </summary>
	public static class CAsyncCall<T>
	{
		/// <summary>
		/// Queues the action with its argument. Nobody waits for the action, so an exception it
		/// throws is dropped rather than ending the process.
		/// </summary>
		public static void Proceed(Action<T> action, T param)
		{
			ThreadPool.QueueUserWorkItem(delegate
			{
				try
				{
					action(param);
				}
				catch (Exception)
				{
				}
			});
		}
	}
}
