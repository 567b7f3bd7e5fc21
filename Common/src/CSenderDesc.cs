using System;

namespace Common
{
	/// <summary>
	/// Represents sender's settings. Used by CALAccess and other classes.
	/// </summary>
	[Serializable()]
	public class CSenderDesc : ISenderDesc
	{
		private string m_strDisplayName;
		private string m_strAddress;

		/// <summary>
		/// No validation; display name and address are stored as given.
		/// </summary>
		public CSenderDesc(string strDisplayName, string strAddress)
		{
			m_strDisplayName = strDisplayName;
			m_strAddress = strAddress;
		}

		public string DisplayName
		{
			get{return m_strDisplayName;}
			set{m_strDisplayName = value;}
		}

		public string Address
		{
			get{return m_strAddress;}
			set{m_strAddress = value;}
		}
	}
}
