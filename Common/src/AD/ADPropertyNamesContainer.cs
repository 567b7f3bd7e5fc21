using System;
using System.Collections.Generic;

namespace AD
{
	/// <summary>
	/// The directory properties offered as sender fields: their display names and LDAP names.
	/// Display names are compared ignoring case.
	/// </summary>
	public static class ADPropertyNamesContainer
	{
		private static Dictionary<string, string> m_mapNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "First Name", "givenName" },
			{ "Initials", "initials" },
			{ "Last Name", "sn" },
			{ "Display Name", "displayName" },
			{ "Description", "description" },
			{ "Office", "physicalDeliveryOfficeName" },
			{ "Telephone Number", "telephoneNumber" },
			{ "E-Mail Address", "mail" },
			{ "Web Page", "wWWHomePage" },
			{ "Street", "streetAddress" },
			{ "P.O. Box", "postOfficeBox" },
			{ "City", "l" },
			{ "State/Province", "st" },
			{ "Zip/Postal Code", "postalCode" },
			{ "Country/Region", "co" },
			{ "Home Phone", "homePhone" },
			{ "Pager", "pager" },
			{ "Mobile", "mobile" },
			{ "Fax", "facsimileTelephoneNumber" },
			{ "IP Phone", "ipPhone" },
			{ "Notes", "info" },
			{ "Title", "title" },
			{ "Department", "department" },
			{ "Company", "company" }
		};

		public static bool HasDisplayName(string strDisplayName)
		{
			return m_mapNames.ContainsKey(strDisplayName);
		}

		/// <summary>
		/// Returns null for a display name that is not offered.
		/// </summary>
		public static string LdapNameFromDisplayName(string strDisplayName)
		{
			string strLdapName = null;
			m_mapNames.TryGetValue(strDisplayName, out strLdapName);
			return strLdapName;
		}
	}
}
