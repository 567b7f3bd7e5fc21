using System;
using Common;

namespace ER.Shared.Placeholders
{
	/// <summary>
	/// A file taken from a folder, at random or each in turn.
	/// </summary>
	[Serializable]
	public abstract class CPlaceholderRotating : CPlaceholderTextual
	{
		public enum EnumWorkingMode
		{
			Random,
			Sequential
		}

		private string m_strFolderPath = "";
		private string m_strFileMask;
		private bool m_bSearchInSubfolders = false;
		private EnumWorkingMode m_workingMode = EnumWorkingMode.Random;

		protected CPlaceholderRotating(string strDisplayName, string strFileMask) : base(strDisplayName)
		{
			m_strFileMask = strFileMask;
		}

		public string FolderPath
		{
			get { return m_strFolderPath; }
			set { m_strFolderPath = value; }
		}

		/// <summary>
		/// File masks separated by ';'.
		/// </summary>
		public string FileMask
		{
			get { return m_strFileMask; }
			set { m_strFileMask = value; }
		}

		public bool SearchInSubfolders
		{
			get { return m_bSearchInSubfolders; }
			set { m_bSearchInSubfolders = value; }
		}

		public EnumWorkingMode WorkingMode
		{
			get { return m_workingMode; }
			set { m_workingMode = value; }
		}
	}

	[Serializable]
	public class CPlaceholderRotatingImage : CPlaceholderRotating
	{
		public CPlaceholderRotatingImage() : base("Rotating Image", "*.jpg;*.jpeg;*.gif;*.png;*.bmp")
		{
		}

		public override bool ExistInFormat(EnumMailFormat format)
		{
			return format == EnumMailFormat.formatHtml;
		}
	}

	/// <summary>
	/// Text taken from a file; an HTML file gives HTML, an RTF file gives RTF.
	/// </summary>
	[Serializable]
	public class CPlaceholderRotatingText : CPlaceholderRotating
	{
		public CPlaceholderRotatingText() : base("Rotating Text", "*.txt;*.htm;*.html;*.rtf")
		{
		}
	}

	/// <summary>
	/// A counter that goes up with every use and starts again as its reset mode says.
	/// </summary>
	[Serializable]
	public class CPlaceholderCounter : CPlaceholderDesc
	{
		public enum EnumResetMode
		{
			WithoutReset,
			Daily,
			Monthly,
			Annually
		}

		private EnumResetMode m_resetMode = EnumResetMode.WithoutReset;

		public CPlaceholderCounter() : base("Counter")
		{
		}

		public EnumResetMode ResetMode
		{
			get { return m_resetMode; }
			set { m_resetMode = value; }
		}
	}

	/// <summary>
	/// A number unique to the installation and the use.
	/// </summary>
	[Serializable]
	public class CPlaceholderUniqueNumber : CPlaceholderTextual
	{
		public CPlaceholderUniqueNumber() : base("Unique Number")
		{
		}
	}

	/// <summary>
	/// Marks one end of a rich-text range that is dropped when the fields in it come out empty.
	/// </summary>
	[Serializable]
	public abstract class CPlaceholderRtTag : CPlaceholderDesc
	{
		protected CPlaceholderRtTag(string strDisplayName) : base(strDisplayName)
		{
		}

		public override bool ExistInFormat(EnumMailFormat format)
		{
			return format == EnumMailFormat.formatHtml || format == EnumMailFormat.formatRtf;
		}
	}

	[Serializable]
	public class CPlaceholderRtOpenTag : CPlaceholderRtTag
	{
		public CPlaceholderRtOpenTag() : base("RT")
		{
		}
	}

	[Serializable]
	public class CPlaceholderRtCloseTag : CPlaceholderRtTag
	{
		public CPlaceholderRtCloseTag() : base("/RT")
		{
		}
	}

	/// <summary>
	/// A QR code of a text that may hold fields itself (QRCodeMarkup, as RTF).
	/// </summary>
	[Serializable]
	public class CPlaceholderQRCode : CPlaceholderHtmlOnly
	{
		private string m_strQRCodeMarkup = "";
		private int m_iPhisicalSize = 25;
		private int m_iScale = 2;
		private int m_iVersion = 2;

		public CPlaceholderQRCode() : base("QR Code")
		{
		}

		public string QRCodeMarkup
		{
			get { return m_strQRCodeMarkup; }
			set { m_strQRCodeMarkup = value; }
		}

		public int PhisicalSize
		{
			get { return m_iPhisicalSize; }
			set { m_iPhisicalSize = value; }
		}

		public int Scale
		{
			get { return m_iScale; }
			set { m_iScale = value; }
		}

		public int Version
		{
			get { return m_iVersion; }
			set { m_iVersion = value; }
		}
	}
}
