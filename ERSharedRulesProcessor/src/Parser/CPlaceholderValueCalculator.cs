/*
 * Computes the value that replaces each placeholder found in a message template. The constructor
 * registers one typed handler per placeholder class in a multimethod container. The public Proceed
 * resets the shared result to an empty string and then dispatches to the handler that matches the
 * placeholder's runtime type. That handler overwrites the result with plain, HTML or RTF text, or
 * with an image file path. Handlers read sender directory data, the message, the log and services
 * (counters, sequential rotation, QR image cache) from the parser parameters. Callers read Result
 * after each Proceed, and exceptions are logged there rather than passed on.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

using C2Common;
using C2Common.LogFile;
using AD;
using ER.Shared.Placeholders;
using C2TextProcessingEx;
using C2Common.Multimethods;

using ER.Shared.RulesProcessor.Support;
using ER.Shared.RulesProcessor.Services;
using ER.Shared.RulesProcessor.RTF;

using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;

using Common;
using ThoughtWorks.QRCode.Codec;


namespace ER.Shared.RulesProcessor.Parser
	{
	/// <summary>
	/// One instance holds a single result slot, so Result always reflects the most recent Proceed
	/// call only.
	/// </summary>
	public class CPlaceholderValueCalculator : IPlaceholderValueCalculator
		{
		/// <summary>
		/// The attachment file name field's value; CRtfProcessor puts the file name in its place.
		/// </summary>
		public const string ATTACHMENT_FILENAME_MARKER = "{7C0E590B-45FC-4a6f-85CF-9975A5A5CBFB}";

		#region Protected data members
		/// <summary>
		/// Context given at construction: message, sender data, services and log file; it is
		/// assigned only in the constructor.
		/// </summary>
		protected CParserParams m_sParams;
		/// <summary>
		/// Reset to an empty string at the start of every public Proceed, so a handler that returns
		/// early yields empty text.
		/// </summary>
		protected IPlaceholderValue m_result;

		/// <summary>
		/// Win32 call used only by the sending-server-name handler; the size argument is passed by
		/// reference in characters.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern bool GetComputerNameEx(COMPUTER_NAME_FORMAT NameType, [Out] StringBuilder lpBuffer, ref uint lpnSize);

		/// <summary>
		/// Maps placeholder runtime types to the typed Proceed overloads registered in the
		/// constructor.
		/// </summary>
		protected CMethodsContainer<IPlaceholderDesc> m_multimethods = new CMethodsContainer<IPlaceholderDesc>();
		#endregion

		#region Constructor
		public CPlaceholderValueCalculator(CParserParams sParams)
			{
			m_sParams = sParams;

			// Each entry binds a concrete placeholder type to the overload whose parameter has
			// that type; adding a placeholder type needs both a new overload and a registration
			// here.
			m_multimethods.Add(new CMethodPtr<CPlaceholderSenderProperty, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderRotatingImage, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderRotatingText, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderRecipientAddress, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderMessageSubject, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderSendingServerName, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderMessageID, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderOriginalSubject, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderDateTime, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderCounter, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderUniqueNumber, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderRtOpenTag, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderRtCloseTag, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderSenderEmailAsLink, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderSenderWebPageAsLink, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderSenderPhoto, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderMessageAttachmentFilename, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderMessageAttachmentsFilenames, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderMessageAttachmentsFilenamesAsLinks, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderOriginalSender, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderOriginalRecipient, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderRecipientShort, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderMessageTime, IPlaceholderDesc>(Proceed));
			m_multimethods.Add(new CMethodPtr<CPlaceholderQRCode, IPlaceholderDesc>(Proceed));
			}
		#endregion

		#region IPlaceholderValueCalculator
		public IPlaceholderValue Result
			{
			get
				{
				return m_result;
				}
			}

		/// <summary>
		/// Because the result is reset first, a handler that throws before assigning leaves empty
		/// text. Any exception is logged with the placeholder's display name and not rethrown, so
		/// one failing placeholder does not stop the caller.
		/// </summary>
		public void Proceed(IPlaceholderDesc placeholder)
			{
			try
				{
				m_result = new CPlaceholderValueString(string.Empty);
				m_multimethods.Invoke(placeholder);
				}
			catch (Exception ex)
				{
				m_sParams.LogFile.LogException(ex, String.Format("Failed to calculate placeholder value for '{0}'", placeholder.DisplayName));
				}
			}
		#endregion

		#region Multimethods implementation
		/// <summary>
		/// Looks up the sender's directory attribute named by the placeholder's display name. A
		/// display name unknown to ADPropertyNamesContainer is echoed back as literal text, and
		/// missing sender data leaves the empty result.
		/// </summary>
		protected void Proceed(CPlaceholderSenderProperty placeholder)
			{
			string strPropertyName = placeholder.DisplayName;
			if (!ADPropertyNamesContainer.HasDisplayName(strPropertyName))
			{
				m_result = new CPlaceholderValueString(placeholder.DisplayName);
				return;
			}

			ADQueryResultset properties = null;
			if (m_sParams.SenderData != null)
				properties = m_sParams.SenderData.Properties;

			if (properties == null)
				return;

			// The display name is mapped to the LDAP attribute name, which is the key used in the
			// resultset.
			string strLdapName = ADPropertyNamesContainer.LdapNameFromDisplayName(strPropertyName);
			IADValue val = properties.FindValue(strLdapName);

			if (val == null)
				{
				// sender does not have value for this property; if property name is 'E-Mail Address', show only the address
				if (String.Compare(strLdapName, "mail", true) == 0)
					{
					// SmtpAddress comes from the sender data, so a sender without a 'mail'
					// attribute still shows an address; any other missing attribute leaves empty
					// text.
					m_result = new CPlaceholderValueString(CTextFormattingChanger.Proceed(m_sParams.SenderData.SmtpAddress, placeholder.Formatting));
					}

				return;
				}
			string strResult = CTextFormattingChanger.Proceed(val.ToString(), placeholder.Formatting);
			m_result = new CPlaceholderValueString(strResult);
			}

		/// <summary>
		/// Builds an HTML mailto link from the 'mail' attribute, falling back to the sender's SMTP
		/// address. The formatted address is HTML-encoded once and used as both the href target and
		/// the link text.
		/// </summary>
		protected void Proceed(CPlaceholderSenderEmailAsLink placeholder)
			{
			ADQueryResultset properties = null;
			if (m_sParams.SenderData != null)
				properties = m_sParams.SenderData.Properties;

			if (properties == null)
				return;

			IADValue val = properties.FindValue("mail");
			string strEmail = "";
			if (val == null)
				strEmail = m_sParams.SenderData.SmtpAddress;
			else
				strEmail = val.ToString();

			string strDisplayText = string.Format("<a href=\"mailto:{0}\">{0}</a>", System.Net.WebUtility.HtmlEncode(CTextFormattingChanger.Proceed(strEmail, placeholder.Formatting)));
			// This result carries the HTML format flag, unlike the plain-text handlers.
			m_result = new CPlaceholderValueString(strDisplayText, EnumMailFormat.formatHtml);
			}

		/// <summary>
		/// Returns nothing when the 'wWWHomePage' attribute is absent.
		/// </summary>
		protected void Proceed(CPlaceholderSenderWebPageAsLink placeholder)
			{
			ADQueryResultset properties = null;
			if (m_sParams.SenderData != null)
				properties = m_sParams.SenderData.Properties;

			if (properties == null)
				return;

			IADValue val = properties.FindValue("wWWHomePage");
			if (val != null)
				{
				string strDisplayText = val.ToString().Trim();
				strDisplayText = CTextFormattingChanger.Proceed(strDisplayText, placeholder.Formatting);
				string strHref = strDisplayText;
				if (-1 == strHref.ToLower().IndexOf("http://") && -1 == strHref.ToLower().IndexOf("https://"))
					strHref = "http://" + strHref;
				// The href and the text are HTML-encoded separately.
				string strResult = string.Format("<a href=\"{0}\">{1}</a>", System.Net.WebUtility.HtmlEncode(strHref), System.Net.WebUtility.HtmlEncode(strDisplayText));
				m_result = new CPlaceholderValueString(strResult, EnumMailFormat.formatHtml);
				}
			}

		/// <summary>
		/// Writes the sender's thumbnail photo into a PhotoCache folder under the user's
		/// application data and the product name, and returns that path as an image value. The file
		/// is named objectGUID plus extension, so repeated calls for one sender target the same
		/// file.
		/// </summary>
		protected void Proceed(CPlaceholderSenderPhoto placeholder)
			{
			ADQueryResultset properties = null;
			if (m_sParams.SenderData != null)
				properties = m_sParams.SenderData.Properties;

			if (properties == null)
				return;

			IADValue objectGUIDValue = properties.FindValue("objectGUID");
			// The GUID is required because it names the cache file.
			if (objectGUIDValue == null || objectGUIDValue.Empty)
				return;
			string objectGUID = objectGUIDValue.ToString();

			// The cast yields null when the attribute is absent or is not a binary value.
			ADValueBinary thumbnailPhotoValue = properties.FindValue("thumbnailPhoto") as ADValueBinary;
			if (thumbnailPhotoValue == null) // sender does not have photo
				return;

			byte[] thumbnailPhoto = thumbnailPhotoValue.Data;
			if (thumbnailPhoto == null) // sender does not have photo
				return;
			string strImagePath = string.Empty;
			using (MemoryStream ms = new MemoryStream(thumbnailPhoto))
			using (System.Drawing.Image img = System.Drawing.Image.FromStream(ms))
				{
				string imageExtension = "";
				// Only JPEG, GIF, PNG and BMP are accepted; for any other raw format the method
				// returns with empty text and writes nothing.
				if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
					imageExtension = ".jpg";
				else if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif))
					imageExtension = ".gif";
				else if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
					imageExtension = ".png";
				else if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
					imageExtension = ".bmp";
				if (string.IsNullOrEmpty(imageExtension))
					return;
				Common.IServiceCommonConfig sCommonConfig = m_sParams.Services.FindService<Common.IServiceCommonConfig>();
				string strApplicationDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
				// The path becomes the application data folder, then the product name from the
				// common config service, then PhotoCache.
				string strPhotoCacheDirectory = Path.Combine(strApplicationDataPath, sCommonConfig.ProductName);
				strPhotoCacheDirectory = Path.Combine(strPhotoCacheDirectory, "PhotoCache");
				try
					{
					if (!Directory.Exists(strPhotoCacheDirectory))
						Directory.CreateDirectory(strPhotoCacheDirectory);
					string strFileName = objectGUID + imageExtension;
					strImagePath = Path.Combine(strPhotoCacheDirectory, strFileName);
					img.Save(strImagePath);
					}
				catch (System.Exception ex)
					{
					m_sParams.LogFile.LogException(ex, String.Format("Failed to save image from AD in photo cache. Directory: {0} Filename: {1}", strPhotoCacheDirectory, strImagePath));
					m_result = new CPlaceholderValueString(string.Empty);
					// The failure is logged here with both paths and rethrown; the public Proceed
					// logs it again and the result stays empty.
					throw;
					}
				}
			// Reached only after the save succeeded.
			m_result = new CPlaceholderValueImage(strImagePath);
			}

		/// <summary>
		/// Collects files for each semicolon-separated mask and picks one either at random or by a
		/// sequential counter keyed by folder path.
		/// </summary>
		protected void Proceed(CPlaceholderRotatingImage placeholder)
			{
			string strFolderPath = placeholder.FolderPath;
			DirectoryInfo di = new DirectoryInfo(strFolderPath);
			string strFileMask = placeholder.FileMask;
			// Masks are trimmed, so a mask list with spaces after the semicolons works. A file
			// matching two masks is added twice, which raises its chance in random mode.
			string[] extensions = strFileMask.Split(';');
			List<FileInfo> files = new List<FileInfo>();
			foreach (string fileMask in extensions)
				{
				FileInfo[] fiArray = di.GetFiles(fileMask.Trim(), placeholder.SearchInSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
				foreach (FileInfo file in fiArray)
					{
					files.Add(file);
					}
				}

			// No matching files leaves the empty result.
			if (files.Count < 1)
				return;

			FileInfo image = null;
			switch (placeholder.WorkingMode)
				{
				case CPlaceholderRotatingImage.EnumWorkingMode.Random:
					{
					// Next(Count) returns an index from 0 to Count minus 1.
					System.Random rnd = new System.Random((int)System.DateTime.Now.Ticks);
					int imgNum = rnd.Next(files.Count);
					image = files[imgNum];
					break;
					}
				case CPlaceholderRotatingImage.EnumWorkingMode.Sequential:
					{
					// The counter key is the folder path, so rotating image and text placeholders
					// on the same folder share one counter. A missing service leaves empty text.
					var svc = m_sParams.Services.GetService<CServiceSeqentialObjectCounters>();
					if (svc == null)
						return;
					int imgNum = svc.GetCounterValue(strFolderPath);
					// A counter at or past the file count is reset and index 0 is used; for
					// example, a counter of 5 with 5 files picks the first file.
					if (imgNum >= files.Count)
						{
						svc.ResetCounterValue(strFolderPath);
						imgNum = 0;
						}
					image = files[imgNum];
					break;
					}
				}

			// Stays null when the working mode matches neither case.
			if (image == null)
				return;

			string strImagePath = image.FullName;
			m_result = new CPlaceholderValueImage(strImagePath);
			}

		/// <summary>
		/// Picks a file exactly as the rotating image handler does, then returns its content, with
		/// the file extension deciding the format.
		/// </summary>
		protected void Proceed(CPlaceholderRotatingText placeholder)
			{
			string strFolderPath = placeholder.FolderPath;
			DirectoryInfo di = new DirectoryInfo(strFolderPath);
			string strFileMask = placeholder.FileMask;
			string[] extensions = strFileMask.Split(';');
			List<FileInfo> files = new List<FileInfo>();

			foreach (string fileMask in extensions)
				{
				FileInfo[] fiArray = di.GetFiles(fileMask.Trim(), placeholder.SearchInSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
				foreach (FileInfo file in fiArray)
					{
					files.Add(file);
					}
				}

			if (files.Count < 1)
				return;

			FileInfo textFile = null;
			switch (placeholder.WorkingMode)
				{
				case CPlaceholderRotatingText.EnumWorkingMode.Random:
					{
					System.Random rnd = new System.Random((int)System.DateTime.Now.Ticks);
					int imgNum = rnd.Next(files.Count);
					textFile = files[imgNum];
					break;
					}
				case CPlaceholderRotatingText.EnumWorkingMode.Sequential:
					{
					var svc = m_sParams.Services.GetService<CServiceSeqentialObjectCounters>();
					if (svc == null)
						return;
					int imgNum = svc.GetCounterValue(strFolderPath);
					if (imgNum >= files.Count)
						{
						svc.ResetCounterValue(strFolderPath);
						imgNum = 0;
						}
					textFile = files[imgNum];
					break;
					}
				}

			if (textFile == null)
				return;

			string strTextPath = textFile.FullName;
			string strText = "";
			// StreamReader decodes as UTF-8 by default and honours a byte order mark.
			using (StreamReader sr = new StreamReader(strTextPath))
				strText = sr.ReadToEnd();

			string strExtension = Path.GetExtension(textFile.FullName).Trim();
			// The extension test ignores case. For .html and .htm, only the body is kept and the
			// value is flagged as HTML. A .rtf file stays RTF, and any other extension is treated
			// as plain text.
			if (string.Compare(strExtension, ".html", true) == 0 || string.Compare(strExtension, ".htm", true) == 0)
				{
				strText = CHtmlHelpers.ExtractHtmlBody(strText);
				m_result = new CPlaceholderValueString(CTextFormattingChanger.Proceed(strText, placeholder.Formatting), EnumMailFormat.formatHtml);
				}
			else if (string.Compare(strExtension, ".rtf", true) == 0)
				{
				// Formatting goes through the text control so that it reaches the document text
				// rather than the RTF control words.
				m_result = new CPlaceholderValueString(TextChangeCaseInRTF(strText, placeholder.Formatting), EnumMailFormat.formatRtf);
				}
			else
				{
				m_result = new CPlaceholderValueString(CTextFormattingChanger.Proceed(strText, placeholder.Formatting));
				}
			}

		/// <summary>
		/// Joins every recipient's SMTP address with ';' and no spaces, so two recipients give x;y;
		/// formatting applies to the joined string.
		/// </summary>
		protected void Proceed(CPlaceholderRecipientAddress placeholder)
			{
			var sb = new StringBuilder();
			foreach (var emailPerson in m_sParams.Message.Recipients)
				{
				string address = emailPerson.Address.SmtpAddress;
				if (sb.Length > 0)
					sb.Append(";");
				sb.Append(address);
				}
			m_result = new CPlaceholderValueString(CTextFormattingChanger.Proceed(sb.ToString(), placeholder.Formatting));
			}

		/// <summary>
		/// Gives the first recipient's address followed directly by a count of the others; three
		/// recipients give the first address plus (+2). A null or empty recipient list gives empty
		/// text.
		/// </summary>
		protected void Proceed(CPlaceholderRecipientShort placeholder)
			{
			if (m_sParams.Message.Recipients == null || m_sParams.Message.Recipients.Count == 0)
				{
				m_result = new CPlaceholderValueString(string.Empty);
				return;
				}
			var sb = new StringBuilder();
			int numberOfRecipients = m_sParams.Message.Recipients.Count;
			sb.Append(m_sParams.Message.Recipients[0].Address.SmtpAddress);
			if (numberOfRecipients > 1)
				{
				sb.Append(string.Format("(+{0})", numberOfRecipients - 1));
				}
			m_result = new CPlaceholderValueString(CTextFormattingChanger.Proceed(sb.ToString(), placeholder.Formatting));
			}
		protected void Proceed(CPlaceholderMessageSubject placeholder)
			{
			m_result = new CPlaceholderValueString(CTextFormattingChanger.Proceed(m_sParams.Message.Subject, placeholder.Formatting));
			}

		/// <summary>
		/// The 1024-character capacity is passed as the buffer size, and the builder is read
		/// whatever the call returns.
		/// </summary>
		protected void Proceed(CPlaceholderSendingServerName placeholder)
			{
			StringBuilder sb = new StringBuilder(1024);
			uint dwSize = (uint)sb.Capacity;
			GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsFullyQualified, sb, ref dwSize);
			m_result = new CPlaceholderValueString(CTextFormattingChanger.Proceed(sb.ToString(), placeholder.Formatting));
			}

		protected void Proceed(CPlaceholderMessageID placeholder)
			{
			m_result = new CPlaceholderValueString(CTextFormattingChanger.Proceed(m_sParams.Message.MessageID, placeholder.Formatting));
			}

		/// <summary>
		/// Reads the same Subject property as the message subject placeholder.
		/// </summary>
		protected void Proceed(CPlaceholderOriginalSubject placeholder)
			{
			m_result = new CPlaceholderValueString(CTextFormattingChanger.Proceed(m_sParams.Message.Subject, placeholder.Formatting));
			}

		/// <summary>
		/// Formats local time with the placeholder's .NET format string. An invalid format is
		/// logged and replaced by the default ToString form, and no text formatting is applied.
		/// </summary>
		protected void Proceed(CPlaceholderDateTime placeholder)
			{
			string strResult = string.Empty;
			try
				{
				strResult = System.DateTime.Now.ToString(placeholder.Format);
				}
			catch (FormatException e)
				{
				m_sParams.LogFile.LogException(e, string.Format("Failed to use provided formating for current date/time dynamic field. Provided format: {0}. Using default format.", placeholder.Format));
				strResult = System.DateTime.Now.ToString();
				}
			m_result = new CPlaceholderValueString(strResult);
			}

		/// <summary>
		/// Same fallback as the date/time handler, applied to the message's own time.
		/// </summary>
		protected void Proceed(CPlaceholderMessageTime placeholder)
			{
			string strResult = string.Empty;
			try
				{
				strResult = m_sParams.Message.MessageTime.ToString(placeholder.Format);
				}
			catch (FormatException e)
				{
				m_sParams.LogFile.LogException(e, string.Format("Failed to use provided formating for message date dynamic field. Provided format: {0}. Using default format.", placeholder.Format));
				strResult = m_sParams.Message.MessageTime.ToString();
				}
			m_result = new CPlaceholderValueString(strResult);
			}


		/// <summary>
		/// Without a services container the result is "1". Otherwise the result is the value
		/// returned by the increment for the chosen reset period, so each call consumes a number. A
		/// reset mode not listed leaves empty text.
		/// </summary>
		protected void Proceed(CPlaceholderCounter placeholder)
			{
			if (m_sParams.Services == null)
				{
				m_result = new CPlaceholderValueString("1");
				return;
				}
			CServiceCounters svc = m_sParams.Services.GetService<CServiceCounters>();
			string strCounter = "";
			switch (placeholder.ResetMode)
				{
				case CPlaceholderCounter.EnumResetMode.WithoutReset:
					strCounter = svc.IncrementWithoutReset().ToString();
					break;
				case CPlaceholderCounter.EnumResetMode.Daily:
					strCounter = svc.IncrementDaily().ToString();
					break;
				case CPlaceholderCounter.EnumResetMode.Monthly:
					strCounter = svc.IncrementMonthly().ToString();
					break;
				case CPlaceholderCounter.EnumResetMode.Annually:
					strCounter = svc.IncrementAnnually().ToString();
					break;
				}

			m_result = new CPlaceholderValueString(strCounter);
			}

		/// <summary>
		/// Increments the unique counter and passes it, together with the calling assembly's
		/// location, to CUniqueCounterGenerator. The long is narrowed to int, and values above
		/// int.MaxValue wrap in the default unchecked context.
		/// </summary>
		protected void Proceed(CPlaceholderUniqueNumber placeholder)
			{
			if (m_sParams.Services == null)
				{
				m_result = new CPlaceholderValueString("");
				return;
				}

			CServiceCounters svc = m_sParams.Services.GetService<CServiceCounters>();
			long lUniqueNumber = svc.IncrementUnique();
			string strUniqueID = CUniqueCounterGenerator.Proceed(Assembly.GetCallingAssembly().Location, (int)lUniqueNumber);
			m_result = new CPlaceholderValueString(CTextFormattingChanger.Proceed(strUniqueID, placeholder.Formatting));
			}

		protected void Proceed(CPlaceholderRtOpenTag placeholder)
			{
			//Implemented in the calculator for Richtext mails
			m_result = new CPlaceholderValueString("");
			}

		protected void Proceed(CPlaceholderRtCloseTag placeholder)
			{
			//Implemented in the calculator for Richtext mails
			m_result = new CPlaceholderValueString("");
			}

		protected void Proceed(CPlaceholderMessageAttachmentFilename placeholder)
			{
			//implemented in the richtext processor. Only need the value placeholder here		
			m_result = new CPlaceholderValueString(ATTACHMENT_FILENAME_MARKER);
			}

		/// <summary>
		/// Lists processed attachments in the chosen mode, each followed by ', '. The final Trim
		/// removes the trailing separator, and it also strips commas or spaces at the outer ends of
		/// the first and last entries.
		/// </summary>
		protected void Proceed(CPlaceholderMessageAttachmentsFilenames placeholder)
			{
			var sb = new StringBuilder();

			foreach (IProcessedAttachment att in m_sParams.Message.ProcessedAttachments)
				{

				string s = string.Empty;

				switch (placeholder.Mode)
					{
					case CPlaceholderMessageAttachmentsFilenames.EnumMode.FileName:
						s = att.FileName;
						break;
					case CPlaceholderMessageAttachmentsFilenames.EnumMode.FilePath:
						s = att.FilePath;
						break;
					case CPlaceholderMessageAttachmentsFilenames.EnumMode.FileNameAndFilePath:
						s = att.FileName + " - " + att.FilePath;
						break;
					}

				sb.Append(string.Format("{0}, ", s));
				}

			m_result = new CPlaceholderValueString(CTextFormattingChanger.Proceed(sb.ToString().Trim(new char[] { ',', ' ' }), placeholder.Formatting));
			}

		protected void Proceed(CPlaceholderMessageAttachmentsFilenamesAsLinks placeholder)
			{
			var sb = new StringBuilder();

			foreach (IProcessedAttachment att in m_sParams.Message.ProcessedAttachments)
				{
				// An attachment without a path appears as its encoded name. One with a path
				// becomes a link to the encoded path. Formatting changes only the name.
				if (String.IsNullOrEmpty(att.FilePath))
					{
					sb.Append(string.Format("{0}, ", System.Net.WebUtility.HtmlEncode(CTextFormattingChanger.Proceed(att.FileName, placeholder.Formatting))));

					}
				else
					{
					sb.Append(string.Format("<a href=\"{0}\">{1}</a>, ", System.Net.WebUtility.HtmlEncode(att.FilePath), System.Net.WebUtility.HtmlEncode(CTextFormattingChanger.Proceed(att.FileName, placeholder.Formatting))));
					}
				}

			// Trimming ',' and ' ' drops the last separator, and the whole list is flagged as
			// HTML.
			m_result = new CPlaceholderValueString(sb.ToString().Trim(new char[] { ',', ' ' }), EnumMailFormat.formatHtml);
			}

		/// <summary>
		/// Resolves the placeholder's RTF markup through a nested CRtfProcessor with the same
		/// parameters, so placeholders inside it are filled in first. The resulting plain text is
		/// then encoded as a QR image through the QR image cache service.
		/// </summary>
		protected void Proceed(CPlaceholderQRCode placeholder)
			{
			QRCodeEncoder enc = new QRCodeEncoder();
			string text = string.Empty;
			// Get the QRCode text.
			using (CRtfProcessor rtfProcessor = new CRtfProcessor())
				{
				rtfProcessor.PutRTF(placeholder.QRCodeMarkup);
				rtfProcessor.ReplacePlaceHolders(m_sParams, null);
				text = rtfProcessor.GetText();
				}

			var qrcService = m_sParams.Services.GetService<CServiceQRImages>();
			try
				{
				// The key is the text followed by PhisicalSize. Scale and version are not part of
				// it, so placeholders with equal text and size share one cached image.
				string key = text + placeholder.PhisicalSize;
				var result = qrcService.GetQRItem(key);
				if (result == null)
					{
					// Uses low error correction and byte mode; scale and version come from the
					// placeholder.
					enc.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.L;
					enc.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
					enc.QRCodeScale = placeholder.Scale;
					enc.QRCodeVersion = placeholder.Version;
					System.Drawing.Image img = enc.Encode(text);
					result = qrcService.AddQRItem(key, img);
					}

				m_result = new CPlaceholderValueImage(result.ImagePath);
				}
			catch (System.Exception ex)
				{
				m_sParams.LogFile.LogException(ex, string.Format("Failed to get image path from cache. Parse text: {0}", text));
				m_result = new CPlaceholderValueString(string.Empty);
				// Logged here with the text, then rethrown to the public Proceed, which logs it
				// again.
				throw;
				}
			}

		/// <summary>
		/// The sender's SMTP address as the message carries it.
		/// </summary>
		protected void Proceed(CPlaceholderOriginalSender placeholder)
			{
			string strSender = m_sParams.Message.Sender.Address.SmtpAddress;
			m_result = new CPlaceholderValueString(strSender);
			}

		/// <summary>
		/// Returns the first recipient's address, or empty text when there are no recipients.
		/// </summary>
		protected void Proceed(CPlaceholderOriginalRecipient placeholder)
			{
			string strRecipient = string.Empty;
			if (m_sParams.Message.Recipients.Count != 0)
				strRecipient = m_sParams.Message.Recipients[0].Address.SmtpAddress;

			m_result = new CPlaceholderValueString(strRecipient);
			}
		#endregion

		#region private methods
		/// <summary>
		/// Packs the RTF and the formatting into a list, runs the text-control part through
		/// CTXTextControlCaller.ExecuteSingleAction, and casts its result to string.
		/// </summary>
		string TextChangeCaseInRTF(string strRtf, EnumTextualPlaceholderFormatting format)
			{
			var paramList = new List<Object>();
			paramList.Add(strRtf);
			paramList.Add(format);

			return (string)CTXTextControlCaller.ExecuteSingleAction(TextChangeCaseInRTF_TXControlPart, paramList);
			}

		/// <summary>
		/// Expects the two-item list built by TextChangeCaseInRTF, RTF first. It loads the RTF,
		/// replaces the control's plain Text with the formatted version, and saves the content back
		/// as RTF.
		/// </summary>
		string TextChangeCaseInRTF_TXControlPart(Object param)
			{
			var paramList = (List<Object>)param;
			string strRtf = (string)paramList[0];
			var format = (EnumTextualPlaceholderFormatting)paramList[1];

			using (TXTextControl.ServerTextControl tx = new TXTextControl.ServerTextControl("TX_LICENSE_KEY_PLACEHOLDER"))
				{
				tx.Create();

				tx.Load(strRtf, TXTextControl.StringStreamType.RichTextFormat);
				tx.Text = CTextFormattingChanger.Proceed(tx.Text, format);
				string strResult = string.Empty;
				tx.Save(out strResult, TXTextControl.StringStreamType.RichTextFormat);
				return strResult;
				}
			}
		#endregion

		#region Helper types
		/// <summary>
		/// Member order matches the Win32 COMPUTER_NAME_FORMAT values starting at 0. The values are
		/// passed to GetComputerNameEx as integers, so the order must not change.
		/// </summary>
		private enum COMPUTER_NAME_FORMAT
			{
			ComputerNameNetBIOS,
			ComputerNameDnsHostname,
			ComputerNameDnsDomain,
			ComputerNameDnsFullyQualified,
			ComputerNamePhysicalNetBIOS,
			ComputerNamePhysicalDnsHostname,
			ComputerNamePhysicalDnsDomain,
			ComputerNamePhysicalDnsFullyQualified
			};
		#endregion
		}
	}
