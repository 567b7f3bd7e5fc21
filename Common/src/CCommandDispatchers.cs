using System;

namespace Common
{
    /// <summary>
    /// Named dispatchers storage.
    /// </summary>
    public class CCommandDispatchers : C2Common.C2CommandDispatchers<string>
    {
        /// <summary>
        /// These identifiers are the keys under which the dispatchers are looked up; they are
        /// public static fields, so assigning them changes which dispatcher the properties return.
        /// </summary>
        public static string ID_ADMINISTRATOR = "6D9AA2FD-AE66-4cf6-A853-1D4CB9D7D034";
		public static string ID_EDITOR = "4EF0A2AA-F4D8-4932-BC3F-293BDD7059FF";
        public static string ID_TESTER_ADMIN = "366ADDDC-9C61-476d-BEBE-12E1A9DBEE0A";

        /// <summary>
        /// Gets access to administrator's dispatcher instance.
        /// </summary>
        public C2Common.C2CommandsDispatcher Administrator
        {
            get { return this[ID_ADMINISTRATOR]; }
        }

		/// <summary>
		/// Gets access to editor's dispatcher instance.
		/// </summary>
		public C2Common.C2CommandsDispatcher Editor
		{
			get { return this[ID_EDITOR]; }
		}

        /// <summary>
        /// Gets access to particular tester's instance.
        /// </summary>
        /// <param name="dispatcherId"></param>
        /// <returns></returns>
        public C2Common.C2CommandsDispatcher Tester(string dispatcherId)
        {
            return this[dispatcherId];
        }

        #region Singleton
        /// <summary>
        /// Double-checked locking; volatile keeps other threads from seeing a reference before
        /// construction finishes.
        /// </summary>
        private static volatile CCommandDispatchers m_instance = null;
		private static object m_sync = new Object(); 
		public static CCommandDispatchers Instance
		{
			get 
			{  
				if (m_instance == null)
				{
					lock (m_sync)
					{
						if (m_instance == null) 
							m_instance = new CCommandDispatchers(); 
					}
				}
				return m_instance;
			} 
		}
        #endregion
    }
}
