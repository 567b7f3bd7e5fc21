// Stand-in for TX Text Control's Selection: a range of the document. Formatting set on it is
// taken and not kept, as the stand-in keeps no formatting.
using System;
using System.Drawing;

namespace TXTextControl
{
	public class Selection
	{
		private CTxDocument m_document;
		private int m_iStart;
		private int m_iLength;

		internal Selection(CTxDocument document)
		{
			m_document = document;
		}

		/// <summary>
		/// Setting it moves the caret there and selects nothing.
		/// </summary>
		public int Start
		{
			get { return m_iStart; }
			set
			{
				m_iStart = Math.Max(0, Math.Min(value, m_document.Length));
				m_iLength = 0;
			}
		}

		public int Length
		{
			get { return m_iLength; }
			set { m_iLength = Math.Max(0, Math.Min(value, m_document.Length - m_iStart)); }
		}

		/// <summary>
		/// Setting it replaces the selected text; the caret goes behind the new text.
		/// </summary>
		public string Text
		{
			set { Replace(CTxDocument.FromText(value)); }
		}

		/// <summary>
		/// Replaces the selection with the loaded text, fields and pictures.
		/// </summary>
		public void Load(string strData, StringStreamType type)
		{
			Replace(CTxDocument.Read(strData, type));
		}

		public bool Bold { get; set; }

		public bool Italic { get; set; }

		public bool Strikeout { get; set; }

		public Color TextBackColor { get; set; }

		public Color ForeColor { get; set; }

		public FontUnderlineStyle Underline { get; set; }

		internal void Clamp()
		{
			Length = m_iLength;
			if (m_iStart > m_document.Length)
			{
				Start = m_document.Length;
			}
		}

		private void Replace(CTxDocument insert)
		{
			int iStart = m_iStart;
			m_document.Replace(iStart, m_iLength, insert, null);
			Start = iStart + insert.Length;
		}
	}
}
