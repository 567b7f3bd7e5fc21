using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;

namespace Common
{
	#region Public class declarations

	/// <summary>
	/// CStringVector
	/// </summary>
	[System.Serializable()]
	public class CStringVector : StringCollection
	{
		public CStringVector()
		{
		}
		
		/// <summary>
		/// Creates instance of CStringVector in which contains only one string value, typically used as 
		/// array storage.
		/// </summary>
		/// <param name="strItem">string item</param>
		public CStringVector(
			string strItem)
		{
			Add(strItem);
		}

		/// <summary>
		/// Creates instance of CStringVector in which contains a list of string values, typically used as 
		/// array storage.
		/// </summary>
		public CStringVector(IEnumerable<string> items)
		{
			foreach (var item in items)
				Add(item);
		}

		public void ForEach(Action<string> action)
		{
			foreach (string item in this)
				action.Invoke(item);
		}

		public CStringVector(string strData, char[] separators, bool bTrimValues)
		{
			// The separators are consumed, so "a;;b" yields "a", "" and "b"; empty pieces are
			// dropped below, and with trimming whitespace-only pieces too.
			string[] substrs = strData.Split(separators);
			string strItem;
			foreach (string s in substrs)
			{
				strItem = bTrimValues ? s.Trim() : s;
				if (strItem != null && strItem.Length > 0)
					Add(strItem);
			}
		}

		/// <summary>
		/// Returns string list ";" separated values.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			string strVal;
			// Items are trimmed and blank items skipped, so the output can differ from the stored
			// values.
			foreach (string s in this)
			{
				strVal = s.Trim();
				if (strVal.Length >= 1)
				{
					if (sb.Length > 0)
						sb.Append("; ");
					sb.Append(strVal);
				}
			}

			return sb.ToString();
		}
	}
	#endregion

	[System.Serializable()]
	public class CAddressVector: CStringVector
	{
		public CAddressVector()
		{
		}

		/// <summary>
		/// Initializes instance of the databuffer. Parses string into addresses list and trim them.
		/// Separators are: ';', ',', LF, CR
		/// </summary>
		/// <param name="strData"></param>
		public CAddressVector(string strData): base(strData, new char[] {';', ',', '\n', '\r'}, true)
		{
		}

        public CAddressVector(IEnumerable<string> addresses)
            : base(addresses)
        {
        }
		
		/// <summary>
		/// Parses the collection and compares each string as mask of the passed string parameter.
		/// </summary>
		/// <param name="vecAddresses"></param>
		/// <returns></returns>
		public bool MatchAddress(CStringVector vecAddresses)
		{
			// True as soon as any mask in the argument matches some entry of this vector; false
			// for an empty argument.
			foreach (string strMask in vecAddresses)
			{
				if(MatchAddress(strMask) == true)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Parses the collection and compares each string as mask of the passed string parameter.
		/// </summary>
		/// <param name="strAddress"></param>
		/// <returns></returns>
		public bool MatchAddress(string strAddress)
		{
			foreach (string address in this)
			{
				// Each stored entry is a mask: a dot matches only a literal dot and "*" matches
				// any run of printable ASCII except space, lazily. Other regex characters in a
				// mask keep their regex meaning.
				string strMask = address;
				strMask = strMask.Replace(".", "\\.");
				strMask = strMask.Replace("*", @"[\x21-\x7e]*?");
				strMask = strMask.Insert(0, "^");
				strMask = strMask.Insert(strMask.Length, "$");

				System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(
					strMask, 
					System.Text.RegularExpressions.RegexOptions.IgnoreCase);

				System.Text.RegularExpressions.Match m = r.Match(strAddress);
				if (m.Success == true)
					return true;
			}

			return false;
		}
	}
}
