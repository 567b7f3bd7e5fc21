using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;

namespace Common
{
	/// <summary>
	/// Represents recipient's settings. Used by CALAccess and other classes.
	/// </summary>
	[Serializable()]
	public class CRecipientDesc : IRecipientDesc
	{
		private string m_strDisplayName;
		private string m_strAddress;
		private EnumRecipientType m_type;

		/// <summary>
		/// The fields are settable later, so a description can be reused or corrected after
		/// construction.
		/// </summary>
		public CRecipientDesc(string strDisplayName, string strAddress, EnumRecipientType type)
		{
			m_strDisplayName = strDisplayName;
			m_strAddress = strAddress;
			m_type = type;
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

		public EnumRecipientType Type
		{
			get{return m_type;}
			set{m_type = value;}
		}
	}

    /// <summary>
    /// Represents a list of recipient settings.
    /// </summary>
    [Serializable()]
    public class CRecipientDescList : List<IRecipientDesc>
    {
        /// <summary>
        /// Retreives addressing info for all recipients.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            foreach (IRecipientDesc d in this)
            {
                // Every address, including the last, is followed by "; ", so a non-empty result
                // ends in a trailing separator.
                builder.Append(d.Address);
                builder.Append("; ");
            }
            return builder.ToString();
        }
    }
}
