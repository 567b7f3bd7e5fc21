// Stand-in for TX Text Control's RTF filter: a small RTF reader and writer for the document.
// Text, paragraph ends, tabs, text fields and PNG/JPEG pictures are read and written; fonts,
// colours and other formatting are read past and not written.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace TXTextControl
{
	/// <summary>
	/// Writes a text field as {\field{\*\fldinst NAME}{\fldrslt TEXT}} and a picture as
	/// {\pict\pngblip ... HEX} (or \jpegblip); characters outside printable ASCII as \uN?.
	/// </summary>
	internal class CRtfWriter : ITxWriter
	{
		private StringBuilder m_sb = new StringBuilder();

		public static string Write(CTxDocument document)
		{
			CRtfWriter writer = new CRtfWriter();
			writer.m_sb.Append(@"{\rtf1\ansi\ansicpg1252\deff0\uc1{\fonttbl{\f0\fswiss Arial;}}\f0\fs20 ");
			document.Write(writer);
			return writer.m_sb.Append("}").ToString();
		}

		public void Text(char c)
		{
			if (c == '\n')
				m_sb.Append("\\par\r\n");
			else if (c == '\t')
				m_sb.Append("\\tab ");
			else if (c == '\\' || c == '{' || c == '}')
				m_sb.Append('\\').Append(c);
			else if (c < 0x20 || c > 0x7E)
				m_sb.Append("\\u").Append((short)c).Append('?');
			else
				m_sb.Append(c);
		}

		public void Picture(CTxPicture picture)
		{
			m_sb.AppendFormat("{{\\pict\\{0}blip\\picw{1}\\pich{2}\\picwgoal{3}\\pichgoal{4}\r\n",
				picture.Format, picture.Width, picture.Height, picture.Width * 15, picture.Height * 15);
			for (int i = 0; i < picture.Data.Length; i++)
			{
				m_sb.Append(picture.Data[i].ToString("x2"));
				if (i % 64 == 63)
					m_sb.Append("\r\n");
			}
			m_sb.Append("}");
		}

		public void FieldStart(TextField field)
		{
			m_sb.Append("{\\field{\\*\\fldinst ");
			foreach (char c in field.Name ?? string.Empty)
			{
				Text(c);
			}
			m_sb.Append("}{\\fldrslt ");
		}

		public void FieldEnd(TextField field)
		{
			m_sb.Append("}}");
		}
	}

	/// <summary>
	/// Reads groups, control words and symbols, \'hh (in the \ansicpg code page) and \uN escapes.
	/// Destinations that hold no text (font and colour tables, styles, info, headers, unknown \*
	/// groups) are skipped. A \field becomes a text field named by its instruction, over its
	/// result's text; a HYPERLINK field is a link, not a text field, and is read as its result's
	/// text alone. A \pict becomes a picture when its hex data is one.
	/// </summary>
	internal class CRtfReader
	{
		private static readonly HashSet<string> m_skipped = new HashSet<string> { "fonttbl", "colortbl",
			"stylesheet", "info", "header", "headerl", "headerr", "headerf", "footer", "footerl", "footerr",
			"footerf", "footnote", "pntext", "listtext", "nonshppict" };

		private static readonly Dictionary<string, char> m_characters = new Dictionary<string, char> {
			{ "par", '\n' }, { "line", '\n' }, { "row", '\n' }, { "tab", '\t' }, { "cell", '\t' },
			{ "emdash", '\u2014' }, { "endash", '\u2013' }, { "bullet", '\u2022' }, { "lquote", '\u2018' },
			{ "rquote", '\u2019' }, { "ldblquote", '\u201C' }, { "rdblquote", '\u201D' } };

		private enum EnumDestination { Text, Skip, FieldInstruction, Picture }

		private class CField
		{
			public StringBuilder Instruction = new StringBuilder();
			public int iResultStart = -1;
		}

		/// <summary>
		/// The state of one group; a group starts with its parent's.
		/// </summary>
		private class CGroup
		{
			public EnumDestination Destination;
			public int iUnicodeSkip = 1;
			public CField Field;
			public StringBuilder PictureHex;

			public CGroup Clone()
			{
				return (CGroup)MemberwiseClone();
			}
		}

		private string m_strRtf;
		private int m_iPos;
		private CTxDocument m_document = new CTxDocument();
		private CGroup m_group = new CGroup();
		private Encoding m_encoding = Encoding.GetEncoding(1252);
		private List<byte> m_bytes = new List<byte>();
		private int m_iSkip;
		private bool m_bIgnorable;

		public static CTxDocument Read(string strRtf)
		{
			CRtfReader reader = new CRtfReader { m_strRtf = strRtf };
			reader.ReadGroups();
			reader.FlushBytes();
			return reader.m_document;
		}

		private void ReadGroups()
		{
			Stack<CGroup> groups = new Stack<CGroup>();
			while (m_iPos < m_strRtf.Length)
			{
				char c = m_strRtf[m_iPos++];
				if (c == '{')
				{
					FlushBytes();
					groups.Push(m_group);
					m_group = m_group.Clone();
					m_iSkip = 0;
				}
				else if (c == '}')
				{
					FlushBytes();
					if (groups.Count == 0)
						return;
					EndGroup(groups.Peek());
					m_group = groups.Pop();
					m_iSkip = 0;
					if (groups.Count == 0)
						return;
				}
				else if (c == '\\')
					ReadControl();
				else if (c != '\r' && c != '\n')
					Emit(c);
			}
		}

		private void EndGroup(CGroup parent)
		{
			if (m_group.Field != null && m_group.Field != parent.Field && m_group.Field.iResultStart >= 0
				&& !m_group.Field.Instruction.ToString().TrimStart().StartsWith("HYPERLINK", StringComparison.OrdinalIgnoreCase))
			{
				TextField field = new TextField { Name = m_group.Field.Instruction.ToString() };
				m_document.AddField(field, m_group.Field.iResultStart, m_document.Length - m_group.Field.iResultStart);
			}
			if (m_group.PictureHex != null && m_group.PictureHex != parent.PictureHex)
			{
				string strHex = m_group.PictureHex.ToString();
				byte[] data = new byte[strHex.Length / 2];
				for (int i = 0; i < data.Length; i++)
				{
					data[i] = byte.Parse(strHex.Substring(i * 2, 2), NumberStyles.HexNumber);
				}
				CTxPicture picture = CTxPicture.FromData(data);
				if (picture != null)
					m_document.AppendPicture(picture);
			}
		}

		private void ReadControl()
		{
			if (m_iPos >= m_strRtf.Length)
				return;
			char c = m_strRtf[m_iPos++];
			if (c == '\'')
			{
				int iByte;
				if (m_iPos + 2 <= m_strRtf.Length && int.TryParse(m_strRtf.Substring(m_iPos, 2), NumberStyles.HexNumber, null, out iByte))
				{
					m_iPos += 2;
					if (m_iSkip > 0)
						m_iSkip--;
					else
						m_bytes.Add((byte)iByte);
				}
				return;
			}
			FlushBytes();
			if (!IsAsciiLetter(c))
			{
				if (c == '*')
					m_bIgnorable = true;
				else if (c == '~')
					Emit('\u00A0');
				else if (c == '_')
					Emit('\u2011');
				else if (c == '\r' || c == '\n')
					Emit('\n');
				else if (c == '\\' || c == '{' || c == '}')
					Emit(c);
				return;
			}

			int iWordStart = m_iPos - 1;
			while (m_iPos < m_strRtf.Length && IsAsciiLetter(m_strRtf[m_iPos]))
				m_iPos++;
			string strWord = m_strRtf.Substring(iWordStart, m_iPos - iWordStart);
			int iParamStart = m_iPos;
			if (m_iPos < m_strRtf.Length && m_strRtf[m_iPos] == '-')
				m_iPos++;
			while (m_iPos < m_strRtf.Length && char.IsDigit(m_strRtf[m_iPos]))
				m_iPos++;
			int iParam;
			bool bParam = int.TryParse(m_strRtf.Substring(iParamStart, m_iPos - iParamStart), out iParam);
			if (m_iPos < m_strRtf.Length && m_strRtf[m_iPos] == ' ')
				m_iPos++;
			ControlWord(strWord, bParam ? iParam : 0);
		}

		private void ControlWord(string strWord, int iParam)
		{
			bool bIgnorable = m_bIgnorable;
			m_bIgnorable = false;
			char c;
			if (m_group.Destination == EnumDestination.Skip)
				return;
			if (m_characters.TryGetValue(strWord, out c))
			{
				Emit(c);
				return;
			}
			switch (strWord)
			{
				case "u":
					Emit((char)(iParam < 0 ? iParam + 65536 : iParam));
					m_iSkip = m_group.iUnicodeSkip;
					break;
				case "uc":
					m_group.iUnicodeSkip = iParam;
					break;
				case "bin":
					m_iPos += iParam;
					break;
				case "ansicpg":
					try
					{
						m_encoding = Encoding.GetEncoding(iParam);
					}
					catch (Exception)
					{
						// A code page this runtime lacks leaves the one before.
					}
					break;
				case "field":
					m_group.Field = new CField();
					break;
				case "fldinst":
					m_group.Destination = m_group.Field != null ? EnumDestination.FieldInstruction : EnumDestination.Skip;
					break;
				case "fldrslt":
					if (m_group.Field != null && m_group.Destination == EnumDestination.Text)
						m_group.Field.iResultStart = m_document.Length;
					break;
				case "pict":
					m_group.Destination = EnumDestination.Picture;
					m_group.PictureHex = new StringBuilder();
					break;
				case "shppict":
					break;
				default:
					if (bIgnorable || m_skipped.Contains(strWord))
						m_group.Destination = EnumDestination.Skip;
					break;
			}
		}

		/// <summary>
		/// Gives a character to the group's destination, unless it is the fallback of a \uN.
		/// </summary>
		private void Emit(char c)
		{
			FlushBytes();
			if (m_iSkip > 0)
			{
				m_iSkip--;
				return;
			}
			Put(c);
		}

		private void Put(char c)
		{
			if (m_group.Destination == EnumDestination.Text)
				m_document.AppendText(c);
			else if (m_group.Destination == EnumDestination.FieldInstruction)
				m_group.Field.Instruction.Append(c);
			else if (m_group.Destination == EnumDestination.Picture && Uri.IsHexDigit(c))
				m_group.PictureHex.Append(c);
		}

		private void FlushBytes()
		{
			if (m_bytes.Count == 0)
				return;
			string strText = m_encoding.GetString(m_bytes.ToArray());
			m_bytes.Clear();
			foreach (char c in strText)
				Put(c);
		}

		private static bool IsAsciiLetter(char c)
		{
			return c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z';
		}
	}
}
