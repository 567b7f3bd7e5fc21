namespace C2Common.Patterns
{
	/// <summary>
	/// One shared instance of T, made on its first request.
	/// </summary>
	public class CSingletonT<T> where T : class, new()
	{
		/// <summary>
		/// Double-checked locking; volatile keeps other threads from seeing a reference before
		/// construction finishes.
		/// </summary>
		private static volatile T m_instance = null;
		private static object m_sync = new object();

		public static T Instance
		{
			get
			{
				if (m_instance == null)
				{
					lock (m_sync)
					{
						if (m_instance == null)
							m_instance = new T();
					}
				}
				return m_instance;
			}
		}
	}
}
