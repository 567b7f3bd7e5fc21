using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;

namespace Common
{
	/// <summary>
	/// CStringSet
	/// </summary>
	[Serializable()]
	public class CStringSet : IDirtyIndicatorHost, IEnumerable<string>
	{
		/// <summary>
		/// Initializes a new instance of the CStringSet class that is empty.
		/// </summary>
		public CStringSet()
		{
			// Keys are kept sorted, so enumeration and ToString follow the comparer's order and
			// HasItem is a binary search.
			m_data = new SortedList<string, int>();
		}
		public CStringSet(IComparer<string> comparer)
		{
			m_data = new SortedList<string, int>(comparer);
		}

		/// <summary>
		/// Gets the number of elements contained in the CStringSet.
		/// </summary>
		public int Count 
		{
			get{return m_data.Count;}
		}

		/// <summary>
		/// Adds new item into this set.
		/// </summary>
		/// <param name="strItem">String item representation.</param>
		public void Add(
			string strItem)
		{
            // Throws on a duplicate or null item because SortedList keys must be unique and
            // non-null.
            m_data.Add(strItem, 0);

			if (m_dirtyIndicator != null)
				m_dirtyIndicator.IsDirty = true;
		}
	
		/// <summary>
		/// Removes string item from set.
		/// </summary>
		/// <param name="strItem">String item to remove.</param>
		public void Remove(
			string strItem)
		{
            // Removing an absent item does nothing but still marks the set dirty.
            m_data.Remove(strItem);

			if (m_dirtyIndicator != null)
				m_dirtyIndicator.IsDirty = true;
		}

		/// <summary>
		/// Determines whether an element is in the CStringSet.
		/// </summary>
		/// <param name="strItem"></param>
		/// <returns></returns>
		public bool HasItem(string strItem)
		{
			return m_data.Keys.Contains(strItem);
		}
	
		/// <summary>
		/// Returns ";" separated list of strings in the collection.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder strBuilder = new StringBuilder();
			string strVal;
			foreach(string s in m_data.Keys)
			{
				strVal = s.Trim();
				if(strVal.Length >= 1)
				{
					if (strBuilder.Length > 0)
						strBuilder.Append("; ");
					strBuilder.Append(strVal);
				}
			}

			return strBuilder.ToString();
		}

		/// <summary>
		/// Initializes instance of the databuffer.
		/// </summary>
		/// <param name="strData">String to parse</param>
		/// <param name="separator">Separator vector</param>
		public void FromString(string strData, char[] separator)
		{
            m_data.Clear();

			// Duplicate words, including repeated empty pieces from adjacent separators, throw;
			// the set has already been cleared then.
			string[] words = strData.Split(separator);
			foreach(string s in words)
			{
				m_data.Add(s, 0);
			}

			if (m_dirtyIndicator != null)
				m_dirtyIndicator.IsDirty = true;
		}
		
		public CDirtyIndicator DirtyIndicator
		{
			get{return m_dirtyIndicator;}
			set{m_dirtyIndicator = value;}
		}
		

		/// <summary>
		/// Not serialized, so a deserialized set has no indicator and changes to it mark nothing
		/// dirty until one is assigned.
		/// </summary>
		[NonSerialized()]
		protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();
        private System.Collections.Generic.SortedList<string, int> m_data = new System.Collections.Generic.SortedList<string, int>();

        public IEnumerator<string> GetEnumerator()
        {
            return m_data.Keys.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_data.Keys.GetEnumerator();
        }
    }
}
