using System;

namespace AD
{
	/// <summary>
	/// Mail address of a directory user.
	/// </summary>
	[Serializable]
	public class UserAddress
	{
		private string m_strSmtpAddress;

		public UserAddress(string strSmtpAddress)
		{
			m_strSmtpAddress = strSmtpAddress;
		}

		public string SmtpAddress
		{
			get { return m_strSmtpAddress; }
		}
	}
}
