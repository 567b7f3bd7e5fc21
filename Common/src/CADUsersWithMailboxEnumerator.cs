using System;
using System.Linq;
using System.Windows;
using System.DirectoryServices;
using System.Collections.Generic;
using System.Text;

namespace Common
{
	/// <summary>
	/// Collects mail addresses into this list; the same address can be added more than once when it
	/// is reached through several groups or searches.
	/// </summary>
	public class CADUsersWithMailboxEnumerator : List<string>, IDisposable
	{
        /// <summary>
        /// Holds the group names already expanded, so a group nested inside itself or reached twice
        /// is processed only once per instance.
        /// </summary>
        List<string> m_loopProtectionBuffer = new List<string>();
		private const int m_iPageSize = 100;

		/// <summary>
		/// Binds to current domain.
		/// </summary>
		/// <returns></returns>
		private DirectoryEntry m_domainEntry;
		private void InitializeDirectoryEntry()
		{
			using (DirectoryEntry entry = new DirectoryEntry("LDAP://RootDSE"))
			{
				string defaultNamingContext = entry.Properties["defaultNamingContext"].Value as string;
				// Binds to the default naming context from RootDSE, so searches cover the domain
				// the process runs in.
				m_domainEntry = new DirectoryEntry("LDAP://" + defaultNamingContext);
			}
		}

		/// <summary>
		/// Проводит перечисление всех пользователей, имеющих ящик и добавляет результаты в этот список.
		/// </summary>
		public void Proceed()
		{
			if (m_domainEntry == null)
				InitializeDirectoryEntry();

			using (DirectorySearcher srch = new DirectorySearcher(m_domainEntry))
			{
				srch.SearchScope = SearchScope.Subtree;
				srch.CacheResults = false;

				srch.PropertiesToLoad.Add("mail");
				srch.PropertiesToLoad.Add("cn");
				// A page size turns on paged searching, so results beyond the server's size limit
				// are still returned.
				srch.PageSize = m_iPageSize;

				string strFilter = "(&(objectCategory=person)(mail=*))";
				srch.Filter = strFilter;
				
				using (SearchResultCollection resCol = srch.FindAll())
				{
					foreach (SearchResult sr in resCol)
					{
						string strPath = sr.Path;
						if (string.IsNullOrEmpty(strPath))
							continue;

                        string strMail = "";
                        ResultPropertyValueCollection mailValCol = sr.Properties["mail"];
                        if (mailValCol.Count > 0)
                            strMail = mailValCol[0] as string;

                        ResultPropertyValueCollection cnValCol = sr.Properties["cn"];
                        if (cnValCol.Count > 0)
                        {
                            string strCN = cnValCol[0] as string;
                        }

                            // Adds an empty string when a result has no mail value, though the
                            // filter asks for mail=*.
                            Add(strMail);
					}
				}

			}
		}

		/// <summary>
		/// Performs enumeration of all users in the given group.
		/// </summary>
		/// <param name="sGroupDN">Distinguished name of the group.</param>
		public void ProceedGroup(string sGroupDN)
		{
            //avoid loops by breaking into already visited groups
            string relativeName = StripLDAPPath(sGroupDN);
            // Keyed on the name after StripLDAPPath, so the same group given with and without an
            // LDAP prefix counts as one.
            if (m_loopProtectionBuffer.Contains(relativeName))
                return;

            m_loopProtectionBuffer.Add(relativeName);

			if (m_domainEntry == null)
				InitializeDirectoryEntry();

            //NOTE: we want to look for primaryGroupID for the case search filter didn't find all users.
            int iGroupID = GetGroupID(relativeName);
            using (DirectorySearcher srch = new DirectorySearcher(m_domainEntry))
            {
                srch.SearchScope = SearchScope.Subtree;
                srch.CacheResults = false;

                srch.PropertiesToLoad.Add("mail");
                srch.PropertiesToLoad.Add("cn");
                srch.PropertiesToLoad.Add("objectCategory");
                srch.PropertiesToLoad.Add("distinguishedName");
                srch.PageSize = m_iPageSize;

                string strFilter = string.Format(
                    "(&(|(memberOf={0})(primaryGroupID={1}))(|(&(objectCategory=person)(mail=*))(objectCategory=group)))",
                    EscapeLdapFilterValue(relativeName), iGroupID);

                srch.Filter = strFilter;

                using (SearchResultCollection resCol = srch.FindAll())
                {
                    foreach (SearchResult sr in resCol)
                    {
                        string strPath = sr.Path;
                        if (string.IsNullOrEmpty(strPath))
                            continue;

                        ResultPropertyValueCollection catValCol = sr.Properties["objectCategory"];
                        if (catValCol.Count <= 0)
                            continue;

                        string strCategory = catValCol[0] as string;
                        // Group results are expanded recursively; everything else is treated as a
                        // mail-enabled person.
                        if (strCategory.StartsWith("CN=Group"))
                        {
                            //process nested groups
                            ResultPropertyValueCollection groupNameRes = sr.Properties["distinguishedName"];
                            if (groupNameRes.Count <= 0)
                                continue;
                            string groupDN = groupNameRes[0] as string;
                            ProceedGroup(groupDN);
                        }
                        else
                        {
                            string strMail = "";
                            ResultPropertyValueCollection mailValCol = sr.Properties["mail"];
                            if (mailValCol.Count > 0)
                                strMail = mailValCol[0] as string;

                            ResultPropertyValueCollection cnValCol = sr.Properties["cn"];
                            if (cnValCol.Count > 0)
                            {
                                string strCN = cnValCol[0] as string;
                            }
                            Add(strMail);
                        }
                    }
                }

            }
		}

		/// <summary>
		/// Performs enumeration of all users in the given group.
		/// </summary>
		/// <param name="distinguishName">Distinguished name of the group.</param>
		public void ProceedGroup(AD.ADDistinguishedName distinguishName)
		{
			ProceedGroup(distinguishName.ToString());
		}


		/// <summary>
		/// Performs enumeration of all users in the given Organisational Unit.
		/// </summary>
		/// <param name="sOrganizationalUnitDN">Organisational Unit distinguished name</param>
		public void ProceedOrganizationalUnit(string sOrganizationalUnitDN)
		{
			using (DirectoryEntry directoryEntry = new DirectoryEntry("LDAP://" + sOrganizationalUnitDN))
			using (DirectorySearcher srch = new DirectorySearcher(directoryEntry))
			{
				srch.SearchScope = SearchScope.Subtree;
				srch.CacheResults = false;

				srch.PropertiesToLoad.Add("mail");
				srch.PropertiesToLoad.Add("cn");
				srch.PropertiesToLoad.Add("objectCategory");
				srch.PropertiesToLoad.Add("distinguishedName");
				srch.PageSize = m_iPageSize;

				// The format argument is unused because the placeholder-free filter is scoped by
				// binding the searcher to the unit itself.
				string strFilter = string.Format(
					"(|(&(objectCategory=person)(mail=*))(objectCategory=group))",
					sOrganizationalUnitDN);

				srch.Filter = strFilter;

				using (SearchResultCollection resCol = srch.FindAll())
				{
					foreach (SearchResult sr in resCol)
					{
						string strPath = sr.Path;
						if (string.IsNullOrEmpty(strPath))
							continue;

						ResultPropertyValueCollection catValCol = sr.Properties["objectCategory"];
						if (catValCol.Count <= 0)
							continue;

						string strCategory = catValCol[0] as string;
						if (strCategory.StartsWith("CN=Group"))
						{
							//process nested groups
							ResultPropertyValueCollection groupNameRes = sr.Properties["distinguishedName"];
							if (groupNameRes.Count <= 0)
								continue;
							string groupDN = groupNameRes[0] as string;
							ProceedGroup(groupDN);
						}
						else
						{
							string strMail = "";
							ResultPropertyValueCollection mailValCol = sr.Properties["mail"];
							if (mailValCol.Count > 0)
								strMail = mailValCol[0] as string;

							ResultPropertyValueCollection cnValCol = sr.Properties["cn"];
							if (cnValCol.Count > 0)
							{
								string strCN = cnValCol[0] as string;
							}
							Add(strMail);
						}
					}
				}

			}
		}

		/// <summary>
		/// Performs enumeration of all users in the given Organisational Unit.
		/// </summary>
		/// <param name="distinguishName">Organisational Unit distinguished name</param>
		public void ProceedOrganizationalUnit(AD.ADDistinguishedName distinguishName)
		{
			ProceedOrganizationalUnit(distinguishName.ToString());
		}

		/// <summary>
		/// Performs retreiving of user's main SMTP address.
		/// </summary>
		/// <param name="sUserDN">Distinguished name of the user.</param>
		/// <returns>Address of the user.</returns>
		public static string ProceedSingleUser(string sUserDN)
		{
			string sCN = StripLDAPPath(sUserDN);
			using (DirectoryEntry de = new DirectoryEntry("LDAP://" + sCN))
			{
				return de.Properties["mail"].Value as string;
			}
		}

		/// <summary>
		/// Performs retreiving of user's main SMTP address.
		/// </summary>
		/// <param name="distinguishName">Distinguished name of the user.</param>
		/// <returns>Address of the user.</returns>
		public static string ProceedSingleUser(AD.ADDistinguishedName distinguishName)
		{
			return ProceedSingleUser(distinguishName.ToString());
		}

		/// <summary>
		/// Strips all stuff before CN=
		/// </summary>
		/// <param name="sInput"></param>
		/// <returns></returns>
		private static string StripLDAPPath(string sInput)
		{
			int iCNIndex = sInput.IndexOf("CN=");
			if (iCNIndex == -1)
				iCNIndex = sInput.IndexOf("OU=");
	
			if (iCNIndex == -1)
				return sInput;

			return sInput.Substring(iCNIndex);
		}

		/// <summary>
		/// Escapes special characters of a value used within an LDAP search filter.
		/// </summary>
		/// <param name="sValue">Value to escape.</param>
		/// <returns>Escaped value.</returns>
		private static string EscapeLdapFilterValue(string sValue)
		{
			if (string.IsNullOrEmpty(sValue))
				return sValue;

			StringBuilder sb = new StringBuilder();
			foreach (char c in sValue)
			{
				switch (c)
				{
					// A backslash is escaped first in each character's turn, so escapes added here
					// are never escaped again.
					case '\\': sb.Append("\\5c"); break;
					case '*': sb.Append("\\2a"); break;
					case '(': sb.Append("\\28"); break;
					case ')': sb.Append("\\29"); break;
					case '\0': sb.Append("\\00"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Converts sidBytes to sid string.
		/// </summary>
		/// <param name="sidBytes"></param>
		/// <returns></returns>
		private string ConvertByteToStringSid(byte[] sidBytes)
		{
			StringBuilder strSid = new StringBuilder();

			strSid.Append("S-");
			strSid.Append(sidBytes[0].ToString());

			// Six identifier-authority bytes; when the top two are zero the authority fits in the
			// low four and is printed in decimal.
			if (!(sidBytes[6] != 0 || sidBytes[5] != 0))
			{
				// Uses bytes 1 to 4 in little-endian order; byte 0 is the revision and byte 7 the
				// number of sub-authorities.
				long lIdentifierAuthority = sidBytes[1] + (sidBytes[2] << 8) + (sidBytes[3] << 16) + (sidBytes[4] << 24);
				strSid.Append("-");
				strSid.Append(lIdentifierAuthority.ToString());
			}
			else
			{
				string strIdentifierAuthority = string.Format("0x{0:2x}{1:2x}{2:2x}{3:2x}{4:2x}{5:2x}", (short)sidBytes[1], (short)sidBytes[2], (short)sidBytes[3], (short)sidBytes[4], (short)sidBytes[5], (short)sidBytes[6]);
				strSid.Append("-");
				strSid.Append(strIdentifierAuthority);
			}

			int iSubAuthorityCount = Convert.ToInt32(sidBytes[7]);
			int iIndex = 0;
			for (int iSubAuthority = 0; iSubAuthority < iSubAuthorityCount; iSubAuthority++)
			{
				// Each sub-authority is four bytes starting at offset 8, so the third is read at 8
				// + 2 * 4 = 16; entries past the array end are skipped.
				iIndex = 8 + (iSubAuthority * 4);
				if (iIndex < sidBytes.Length)
				{
					UInt32 uiSubAuthorityValue = BitConverter.ToUInt32(sidBytes, iIndex);
					strSid.Append("-");
					strSid.Append(uiSubAuthorityValue.ToString());
				}
			}

			return strSid.ToString();
		}

		/// <summary>
		/// Retrieves the relative identifier of the given group.
		/// </summary>
		/// <param name="strGroupDN">Distinguished name of the group.</param>
		/// <returns>Relative identifier taken from the group's security ID.</returns>
		private int GetGroupID(string strGroupDN)
		{
			using (DirectoryEntry de = new DirectoryEntry("LDAP://" + strGroupDN))
			{
				byte[] sidBytes = de.Properties["objectSid"].Value as byte[];
				string strSid = ConvertByteToStringSid(sidBytes);
				
				//extract RID from Security ID and convert it into integer
				int iLastIndex = strSid.LastIndexOf("-");
				// The relative identifier is the last sub-authority, the text after the final
				// dash.
				return int.Parse(strSid.Substring(iLastIndex + 1));
			}
		}



		#region IDisposable Members
		/// <summary>
		/// Only the domain binding is owned; entries created per call are disposed where they are
		/// used.
		/// </summary>
		public void Dispose()
		{
			if (m_domainEntry != null)
				m_domainEntry.Dispose();
		}

		#endregion
	}
}
