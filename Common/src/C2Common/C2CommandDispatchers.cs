using System.Collections.Generic;

namespace C2Common
{
	/// <summary>
	/// Commands dispatcher of one part of the application.
	/// </summary>
	public class C2CommandsDispatcher
	{
	}

	/// <summary>
	/// Named dispatchers storage: each key has its own dispatcher, made on its first request.
	/// </summary>
	public class C2CommandDispatchers<T>
	{
		private object m_syncRoot = new object();
		private Dictionary<T, C2CommandsDispatcher> m_dispatchers = new Dictionary<T, C2CommandsDispatcher>();

		/// <summary>
		/// Gets the dispatcher registered under the key, creating it when there is none yet.
		/// </summary>
		public C2CommandsDispatcher this[T key]
		{
			get
			{
				lock (m_syncRoot)
				{
					C2CommandsDispatcher dispatcher = null;
					if (!m_dispatchers.TryGetValue(key, out dispatcher))
					{
						dispatcher = new C2CommandsDispatcher();
						m_dispatchers.Add(key, dispatcher);
					}
					return dispatcher;
				}
			}
		}
	}
}
