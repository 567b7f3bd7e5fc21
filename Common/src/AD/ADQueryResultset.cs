using System;
using System.Collections.Generic;

namespace AD
{
	/// <summary>
	/// Directory properties of one object, by their LDAP names, which are compared ignoring case.
	/// </summary>
	[Serializable]
	public class ADQueryResultset : Dictionary<string, IADValue>
	{
		public ADQueryResultset() : base(StringComparer.OrdinalIgnoreCase)
		{
		}

		protected ADQueryResultset(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Returns null when the object has no such property.
		/// </summary>
		public IADValue FindValue(string strLdapName)
		{
			IADValue value = null;
			TryGetValue(strLdapName, out value);
			return value;
		}
	}
}
