namespace AD
{
	/// <summary>
	/// Distinguished name of a directory object, such as "CN=Sales,OU=Groups,DC=example,DC=com".
	/// </summary>
	public class ADDistinguishedName
	{
		private string m_strName;

		public ADDistinguishedName(string strName)
		{
			m_strName = strName;
		}

		public override string ToString()
		{
			return m_strName;
		}
	}
}
