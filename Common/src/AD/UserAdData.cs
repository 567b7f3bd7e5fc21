using System;

namespace AD
{
	/// <summary>
	/// Directory data of one user: the properties read for him and his mail address.
	/// </summary>
	[Serializable]
	public class UserAdData
	{
		private ADQueryResultset m_properties;
		private string m_strSmtpAddress;

		public UserAdData(string strSmtpAddress, ADQueryResultset properties)
		{
			m_strSmtpAddress = strSmtpAddress;
			m_properties = properties;
		}

		public ADQueryResultset Properties
		{
			get { return m_properties; }
		}

		public string SmtpAddress
		{
			get { return m_strSmtpAddress; }
		}
	}
}
