/*
 * Finds the Exchange server objects in the Active Directory configuration partition and returns
 * their names. Proceed binds to that partition on first use, runs a paged subtree search for
 * msExchExchangeServer objects and appends each name to a list held by the instance. The list is
 * never cleared, so calling Proceed twice returns each name twice. Dispose releases the bound
 * entry.
 */
using System;
using System.Windows;
using System.DirectoryServices;
using System.Collections.Generic;

namespace Common
{
	public class CExchangeServersEnumerator : IDisposable
	{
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
				// The search root is the configuration naming context that RootDSE reports, not
				// the default domain context.
				string configurationNamingContext = entry.Properties["configurationNamingContext"].Value as string;
				m_domainEntry = new DirectoryEntry("LDAP://" + configurationNamingContext);
			}
		}

        private List<string> exchangeServerList = new List<string>();

		/// <summary>
		/// Проводит перечисление всех серверов Exchange, установленных в текущем домене.
		/// </summary>
		public List<string> Proceed()
		{
			if (m_domainEntry == null)
				InitializeDirectoryEntry();

			using (DirectorySearcher srch = new DirectorySearcher(m_domainEntry))
			{
				srch.SearchScope = SearchScope.Subtree;
				srch.CacheResults = false;

                srch.PropertiesToLoad.Add("cn");
                srch.PropertiesToLoad.Add("objectCategory");
                srch.PropertiesToLoad.Add("name");
				srch.PageSize = m_iPageSize;

				string strFilter = "(objectClass=msExchExchangeServer)";
				srch.Filter = strFilter;

				using (SearchResultCollection resCol = srch.FindAll())
				{
					foreach (SearchResult sr in resCol)
					{
						string strPath = sr.Path;
						if (string.IsNullOrEmpty(strPath))
							continue;

                        ResultPropertyValueCollection namevalCol = sr.Properties["name"];
                        // A result with no name ends the enumeration: the names gathered so far
                        // are returned and any later results are not read.
                        if (namevalCol.Count == 0)
                            return exchangeServerList;

                        string strName = namevalCol[0] as string;

                        exchangeServerList.Add(strName);
					}
				}
			}
            return exchangeServerList;
		}





		#region IDisposable Members

		public void Dispose()
		{
			if (m_domainEntry != null)
				m_domainEntry.Dispose();
		}

		#endregion
	}
}
