// Stand-in for TX Text Control: the document both controls share. It is plain text with text
// fields over ranges of it and pictures standing in it, one character each.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace TXTextControl
{
	/// <summary>
	/// Receives a document's content in order from CTxDocument.Write.
	/// </summary>
	internal interface ITxWriter
	{
		void Text(char c);
		void Picture(CTxPicture picture);
		void FieldStart(TextField field);
		void FieldEnd(TextField field);
	}

	/// <summary>
	/// A PNG or JPEG picture; pictures of other kinds are turned into PNG when read.
	/// </summary>
	internal class CTxPicture
	{
		public byte[] Data { get; private set; }
		public string Format { get; private set; }
		public int Width { get; private set; }
		public int Height { get; private set; }

		/// <summary>
		/// Null when the data is no picture.
		/// </summary>
		public static CTxPicture FromData(byte[] data)
		{
			try
			{
				using (Image image = Image.FromStream(new MemoryStream(data)))
				{
					CTxPicture picture = new CTxPicture { Data = data, Format = "png", Width = image.Width, Height = image.Height };
					if (image.RawFormat.Guid == ImageFormat.Jpeg.Guid)
					{
						picture.Format = "jpeg";
					}
					else if (image.RawFormat.Guid != ImageFormat.Png.Guid)
					{
						MemoryStream png = new MemoryStream();
						image.Save(png, ImageFormat.Png);
						picture.Data = png.ToArray();
					}
					return picture;
				}
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		/// <summary>
		/// Reads an HTML src: a base64 data: URI, a file: URI or a file path. Null when there is no
		/// picture to be had from it (a missing file, a web address).
		/// </summary>
		public static CTxPicture FromSource(string strSource)
		{
			if (strSource.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
			{
				int iComma = strSource.IndexOf(',');
				if (iComma < 0 || !strSource.Substring(0, iComma).EndsWith(";base64", StringComparison.OrdinalIgnoreCase))
				{
					return null;
				}
				return FromData(Convert.FromBase64String(strSource.Substring(iComma + 1)));
			}

			Uri uri;
			string strPath = Uri.TryCreate(strSource, UriKind.Absolute, out uri) && uri.IsFile ? uri.LocalPath : strSource;
			if ((uri != null && !uri.IsFile) || !File.Exists(strPath))
			{
				return null;
			}
			return FromData(File.ReadAllBytes(strPath));
		}
	}

	internal class CTxDocument
	{
		/// <summary>
		/// Stands in the text for a picture; the n-th such character is the n-th of m_pictures.
		/// </summary>
		private const char PICTURE = '\uFFFC';

		private StringBuilder m_text = new StringBuilder();
		private List<CTxPicture> m_pictures = new List<CTxPicture>();
		/// <summary>
		/// Ordered by start.
		/// </summary>
		private List<TextField> m_fields = new List<TextField>();

		public CTxDocument()
		{
			Selection = new Selection(this);
			TextFields = new TextFieldCollection(this);
		}

		public Selection Selection { get; private set; }

		public TextFieldCollection TextFields { get; private set; }

		internal List<TextField> Fields
		{
			get { return m_fields; }
		}

		public int Length
		{
			get { return m_text.Length; }
		}

		/// <summary>
		/// The text with each picture as one U+FFFC character, so that its positions are the
		/// selection's; paragraphs end in "\n".
		/// </summary>
		public string Text
		{
			get { return GetText(0, Length); }
		}

		public string GetText(int iStart, int iLength)
		{
			return m_text.ToString(iStart, iLength);
		}

		public char LastChar
		{
			get { return Length > 0 ? m_text[Length - 1] : '\n'; }
		}

		/// <summary>
		/// Plain text, any line end taken as a paragraph end.
		/// </summary>
		public static CTxDocument FromText(string strText)
		{
			CTxDocument document = new CTxDocument();
			document.AppendText((strText ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n'));
			return document;
		}

		public static CTxDocument Read(string strData, StringStreamType type)
		{
			switch (type)
			{
				case StringStreamType.RichTextFormat:
					return CRtfReader.Read(strData ?? string.Empty);
				case StringStreamType.HTMLFormat:
					return CHtmlReader.Read(strData ?? string.Empty);
				default:
					return FromText(strData);
			}
		}

		public void Load(string strData, StringStreamType type)
		{
			CTxDocument loaded = Read(strData, type);
			foreach (TextField field in m_fields)
			{
				field.Detach();
			}
			m_fields.Clear();
			m_pictures.Clear();
			m_text.Length = 0;
			Replace(0, 0, loaded, null);
			Selection.Start = 0;
		}

		public string Save(StringStreamType type, SaveSettings settings)
		{
			switch (type)
			{
				case StringStreamType.RichTextFormat:
					return CRtfWriter.Write(this);
				case StringStreamType.HTMLFormat:
					return CHtmlWriter.Write(this, settings.HTMLBodyOnly);
				default:
					return Text.Replace(PICTURE.ToString(), string.Empty).Replace("\n", "\r\n");
			}
		}

		/// <summary>
		/// Selects the first occurrence and gives its position, or -1.
		/// </summary>
		public int Find(string strText)
		{
			int iPosition = m_text.ToString().IndexOf(strText, StringComparison.Ordinal);
			if (iPosition >= 0)
			{
				Selection.Start = iPosition;
				Selection.Length = strText.Length;
			}
			return iPosition;
		}

		public void AppendText(string strText)
		{
			m_text.Append(strText.Replace(PICTURE.ToString(), string.Empty));
		}

		public void AppendText(char c)
		{
			if (c != PICTURE)
			{
				m_text.Append(c);
			}
		}

		public void AppendPicture(CTxPicture picture)
		{
			m_text.Append(PICTURE);
			m_pictures.Add(picture);
		}

		public void AddField(TextField field, int iStart, int iLength)
		{
			field.Attach(this, iStart, iLength);
			int iIndex = m_fields.FindIndex(f => f.Start > iStart);
			m_fields.Insert(iIndex < 0 ? m_fields.Count : iIndex, field);
		}

		public void RemoveField(TextField field, bool bKeepText)
		{
			if (!m_fields.Remove(field))
			{
				return;
			}
			int iStart = field.Start;
			int iLength = field.Length;
			field.Detach();
			if (!bKeepText)
			{
				Replace(iStart, iLength, new CTxDocument(), null);
			}
		}

		/// <summary>
		/// Replaces a range with another document's text, pictures and fields. Fields inside the
		/// range go, fields around it grow or shrink with it, fields reaching into it are cut at its
		/// edge and fields behind it move. The field fieldReplaced is the one whose own text this
		/// is: it stays and covers the new text.
		/// </summary>
		public void Replace(int iStart, int iLength, CTxDocument insert, TextField fieldReplaced)
		{
			int iEnd = iStart + iLength;
			int iDelta = insert.Length - iLength;
			foreach (TextField field in m_fields.ToArray())
			{
				int iFieldEnd = field.Start + field.Length;
				if (field == fieldReplaced || field.Start < iStart && iFieldEnd > iEnd)
				{
					field.Length += iDelta;
				}
				else if (field.Start >= iEnd)
				{
					field.Start += iDelta;
				}
				else if (iFieldEnd <= iStart)
				{
				}
				else if (field.Start >= iStart && iFieldEnd <= iEnd)
				{
					m_fields.Remove(field);
					field.Detach();
				}
				else if (field.Start < iStart)
				{
					field.Length = iStart - field.Start;
				}
				else
				{
					field.Start = iStart + insert.Length;
					field.Length = iFieldEnd - iEnd;
				}
			}

			int iPicture = CountPictures(0, iStart);
			m_pictures.RemoveRange(iPicture, CountPictures(iStart, iEnd));
			m_pictures.InsertRange(iPicture, insert.m_pictures);
			m_text.Remove(iStart, iLength).Insert(iStart, insert.m_text.ToString());
			foreach (TextField field in insert.m_fields)
			{
				AddField(field, iStart + field.Start, field.Length);
			}
			Selection.Clamp();
		}

		/// <summary>
		/// Hands the content to a writer in order, fields opening before their text and closing
		/// after it.
		/// </summary>
		public void Write(ITxWriter writer)
		{
			Stack<TextField> open = new Stack<TextField>();
			int iField = 0;
			int iPicture = 0;
			for (int i = 0; ; i++)
			{
				while (open.Count > 0 && open.Peek().Start + open.Peek().Length <= i)
				{
					writer.FieldEnd(open.Pop());
				}
				while (iField < m_fields.Count && m_fields[iField].Start <= i)
				{
					TextField field = m_fields[iField++];
					writer.FieldStart(field);
					if (field.Length == 0)
					{
						writer.FieldEnd(field);
					}
					else
					{
						open.Push(field);
					}
				}
				if (i == Length)
				{
					return;
				}
				if (m_text[i] == PICTURE)
				{
					writer.Picture(m_pictures[iPicture++]);
				}
				else
				{
					writer.Text(m_text[i]);
				}
			}
		}

		private int CountPictures(int iStart, int iEnd)
		{
			int iCount = 0;
			for (int i = iStart; i < iEnd; i++)
			{
				if (m_text[i] == PICTURE)
				{
					iCount++;
				}
			}
			return iCount;
		}
	}
}
