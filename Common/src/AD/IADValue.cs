using System;
using System.Collections.Generic;

namespace AD
{
	/// <summary>
	/// Value of one directory property.
	/// </summary>
	public interface IADValue
	{
		bool Empty { get; }
	}

	/// <summary>
	/// Text property; a multi-valued one holds several strings and prints the first.
	/// </summary>
	[Serializable]
	public class ADValueString : IADValue, IEnumerable<string>
	{
		private List<string> m_values = new List<string>();

		public ADValueString(params string[] values)
		{
			m_values.AddRange(values);
		}

		public string this[int iIndex]
		{
			get { return m_values[iIndex]; }
		}

		public bool Empty
		{
			get { return m_values.Count == 0; }
		}

		public override string ToString()
		{
			return Empty ? string.Empty : m_values[0];
		}

		public IEnumerator<string> GetEnumerator()
		{
			return m_values.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_values.GetEnumerator();
		}
	}

	/// <summary>
	/// Binary property, such as a photo; prints as a GUID when it holds one.
	/// </summary>
	[Serializable]
	public class ADValueBinary : IADValue
	{
		private byte[] m_data;

		public ADValueBinary(byte[] data)
		{
			m_data = data;
		}

		public byte[] Data
		{
			get { return m_data; }
		}

		public bool Empty
		{
			get { return (m_data == null) || (m_data.Length == 0); }
		}

		public override string ToString()
		{
			if (Empty)
				return string.Empty;
			return (m_data.Length == 16) ? new Guid(m_data).ToString() : Convert.ToBase64String(m_data);
		}
	}
}
