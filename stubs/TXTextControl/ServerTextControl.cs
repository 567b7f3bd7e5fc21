// Stand-in for TX Text Control's ServerTextControl and TextControl: a plain document of text,
// text fields and pictures (CTxDocument), read and written as RTF, HTML and plain text. Fonts
// and other formatting are not kept.
using System;
using System.Windows.Forms;

namespace TXTextControl
{
	public enum StringStreamType { RichTextFormat, HTMLFormat, PlainText }

	/// <summary>
	/// Pictures are always written into the HTML as data: URIs; this is the one mode there is.
	/// </summary>
	public enum ImageSaveMode { SaveAsData }

	public enum FontUnderlineStyle { None }

	public class SaveSettings
	{
		public ImageSaveMode ImageSaveMode { get; set; }

		/// <summary>
		/// Gives the body's content alone instead of a whole HTML document.
		/// </summary>
		public bool HTMLBodyOnly { get; set; }
	}

	public class InputPosition
	{
		public InputPosition(int iTextPosition)
		{
			TextPosition = iTextPosition;
		}

		public int TextPosition { get; private set; }
	}

	/// <summary>
	/// The windowless control. The licence key is taken and not checked: the stand-in has no
	/// licensing of its own.
	/// </summary>
	public class ServerTextControl : IDisposable
	{
		private CTxDocument m_document = new CTxDocument();

		public ServerTextControl(string strLicenseKey)
		{
		}

		/// <summary>
		/// There is no window to make; the document is ready from the constructor on.
		/// </summary>
		public void Create()
		{
		}

		/// <summary>
		/// Replaces the whole document; the input position goes to its start.
		/// </summary>
		public void Load(string strData, StringStreamType type)
		{
			m_document.Load(strData, type);
		}

		public void Save(out string strData, StringStreamType type)
		{
			strData = m_document.Save(type, new SaveSettings());
		}

		public void Save(out string strData, StringStreamType type, SaveSettings settings)
		{
			strData = m_document.Save(type, settings);
		}

		/// <summary>
		/// The document's text, a picture counting as one character; setting it replaces the whole
		/// document.
		/// </summary>
		public string Text
		{
			get { return m_document.Text; }
			set { m_document.Load(value, StringStreamType.PlainText); }
		}

		public Selection Selection
		{
			get { return m_document.Selection; }
		}

		public TextFieldCollection TextFields
		{
			get { return m_document.TextFields; }
		}

		/// <summary>
		/// Setting it puts the caret there, with nothing selected.
		/// </summary>
		public InputPosition InputPosition
		{
			set { m_document.Selection.Start = value.TextPosition; }
		}

		public void ResetContents()
		{
			m_document.Load(string.Empty, StringStreamType.PlainText);
		}

		public void Clear()
		{
			ResetContents();
		}

		/// <summary>
		/// Searches the whole document from its start; the text found is selected and its
		/// position returned, or -1 when it is not there.
		/// </summary>
		public int Find(string strText)
		{
			return m_document.Find(strText);
		}

		public void SelectAll()
		{
			m_document.Selection.Start = 0;
			m_document.Selection.Length = m_document.Length;
		}

		public void Dispose()
		{
			m_document = null;
		}
	}

	/// <summary>
	/// The editor's WinForms control, with the document calls the editor makes.
	/// </summary>
	public class TextControl : Control
	{
		private CTxDocument m_document = new CTxDocument();

		public void Load(string strData, StringStreamType type)
		{
			m_document.Load(strData, type);
		}

		public void Save(out string strData, StringStreamType type)
		{
			strData = m_document.Save(type, new SaveSettings());
		}

		public Selection Selection
		{
			get { return m_document.Selection; }
		}

		public void ResetContents()
		{
			m_document.Load(string.Empty, StringStreamType.PlainText);
		}
	}
}
