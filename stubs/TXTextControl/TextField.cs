// Stand-in for TX Text Control's TextField and TextFieldCollection: a field is a range of the
// document's text with a Name; its Text is that range.
using System.Collections;
using System.Collections.Generic;

namespace TXTextControl
{
	public class TextField
	{
		private CTxDocument m_document;
		private string m_strText = string.Empty;

		public bool Editable { get; set; }

		public bool DoubledInputPosition { get; set; }

		public bool ShowActivated { get; set; }

		public int ID { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// Once the field is in a document, setting it changes the document's text.
		/// </summary>
		public string Text
		{
			get { return m_document == null ? m_strText : m_document.GetText(Start, Length); }
			set
			{
				if (m_document == null)
				{
					m_strText = value ?? string.Empty;
				}
				else
				{
					m_document.Replace(Start, Length, CTxDocument.FromText(value), this);
				}
			}
		}

		public int Start { get; internal set; }

		public int Length { get; internal set; }

		internal void Attach(CTxDocument document, int iStart, int iLength)
		{
			m_document = document;
			Start = iStart;
			Length = iLength;
		}

		internal void Detach()
		{
			m_strText = Text;
			m_document = null;
		}
	}

	/// <summary>
	/// The document's fields in text order. Enumerating goes over a copy, so fields may be
	/// removed meanwhile.
	/// </summary>
	public class TextFieldCollection : IEnumerable<TextField>
	{
		private CTxDocument m_document;

		internal TextFieldCollection(CTxDocument document)
		{
			m_document = document;
		}

		public int Count
		{
			get { return m_document.Fields.Count; }
		}

		public TextField this[int iIndex]
		{
			get { return m_document.Fields[iIndex]; }
		}

		/// <summary>
		/// Inserts the field with its text at the input position; the caret goes behind it.
		/// </summary>
		public void Add(TextField field)
		{
			int iPosition = m_document.Selection.Start;
			CTxDocument insert = CTxDocument.FromText(field.Text);
			insert.AddField(field, 0, insert.Length);
			m_document.Replace(iPosition, 0, insert, null);
			m_document.Selection.Start = iPosition + insert.Length;
		}

		/// <summary>
		/// With bKeepText false the field's text goes with it.
		/// </summary>
		public void Remove(TextField field, bool bKeepText)
		{
			m_document.RemoveField(field, bKeepText);
		}

		public IEnumerator<TextField> GetEnumerator()
		{
			return new List<TextField>(m_document.Fields).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
