/*
 * Provides the host side that the rules processor calls back into for a console run.
 * CExampleContext bundles a log file, a services container and a sender directory, and serves as
 * its own demo-marker and common-config source. Building the context empties the log file and
 * reads the whole users file, so both paths must be usable before any rule runs.
 * CExampleMessage.Load turns a message file into headers and a body. Text written through
 * GetBodyContentWriteStream becomes the new Body only when that stream is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using AD;
using C2Common.LogFile;
using Common;
using ER.Shared.RulesProcessor;
using ER.Shared.RulesProcessor.Trace;

namespace Example
{
	/// <summary>
	/// The mail-server agent's side of the rules processor, in its plainest form.
	/// </summary>
	class CExampleContext : IRulesProcessorContext, IServiceCommonConfig, IDemoMarkers
	{
		private CExampleLogFile m_logFile;
		private CServicesContainerImpl m_services;
		private CExampleUserCache m_cache;

		public CExampleContext(string strUsersFile, string strLogFile)
		{
			// Built first because its constructor empties any log left by an earlier run.
			m_logFile = new CExampleLogFile(strLogFile);
			// Reads the users file at once; a missing file makes File.ReadAllLines throw, so the
			// context is never built.
			m_cache = new CExampleUserCache(strUsersFile);
			// The container gets this context, which also implements IServiceCommonConfig.
			m_services = new CServicesContainerImpl(this);
		}

		public IAgentLogFile AgentLogFile { get { return m_logFile; } }
		public IServicesContainer Services { get { return m_services; } }
		public IUserDataCache Cache { get { return m_cache; } }
		/// <summary>
		/// The context implements IDemoMarkers itself, so the marks come from the members below.
		/// </summary>
		public IDemoMarkers DemoMarkers { get { return this; } }
		public bool HexHtmlEntities { get { return true; } }
		public bool RunningUnderExchange { get { return false; } }

		#region IServiceCommonConfig
		/// <summary>
		/// CServiceCounters.Create combines the ProductName of the IServiceCommonConfig it finds
		/// with the application-data folder, so with this config Counters.xml would sit in a
		/// MailRulesExample folder.
		/// </summary>
		public string ProductName { get { return "MailRulesExample"; } }
		public void Create(IServicesContainer parentContainer) { }
		public void Reset() { }
		public bool KillAfterSettingsChange { get { return false; } }
		#endregion

		#region IDemoMarkers
		/// <summary>
		/// This caller holds no licence, so its bottom disclaimers carry the demo marks.
		/// </summary>
		public bool AddMarkers { get { return true; } }
		public string HtmlMarker { get { return "<p><i>Inserted by an unlicensed demo version.</i></p>"; } }
		public string PlainTextMarker { get { return "\r\nInserted by an unlicensed demo version.\r\n"; } }
		public string RtfMarker { get { return @"{\rtf1\ansi \par Inserted by an unlicensed demo version.}"; } }
		#endregion
	}

	class CExampleLogFile : IAgentLogFile
	{
		private string m_strPath;

		public CExampleLogFile(string strPath)
		{
			m_strPath = strPath;
			// Truncates the log, so each run shows only its own entries.
			File.WriteAllText(m_strPath, "");
		}

		/// <summary>
		/// Each entry opens, appends to and closes the file; nothing is kept open between calls.
		/// </summary>
		private void Write(string strKind, string strMessage)
		{
			// Produces lines such as "14:05:09 info  No quoted message found."; the kinds are
			// padded to five characters so the messages line up.
			File.AppendAllText(m_strPath, string.Format("{0:HH:mm:ss} {1} {2}{3}", DateTime.Now, strKind, strMessage, Environment.NewLine));
		}

		public void LogInfoMessage(string strMessage) { Write("info ", strMessage); }
		/// <summary>
		/// The level is ignored, so info messages of every level are written.
		/// </summary>
		public void LogInfoMessage(string strMessage, EnumC2LogFileLevel level) { Write("info ", strMessage); }
		public void LogErrorMessage(string strMessage) { Write("error", strMessage); }
		public void LogException(Exception ex, string strMessage) { Write("error", strMessage + " " + ex); }
		public void SystemEventLogError(string strErrorMessage) { Write("error", strErrorMessage); }
		public void SystemEventLogWarning(string strErrorMessage) { Write("warn ", strErrorMessage); }
	}

	/// <summary>
	/// The senders' directory data, read from a file of lines "address: name=value; name=value".
	/// </summary>
	class CExampleUserCache : IUserDataCache
	{
		/// <summary>
		/// Address keys ignore case, so GetUser finds a sender whatever case its SMTP address uses.
		/// </summary>
		private Dictionary<string, UserAdData> m_users = new Dictionary<string, UserAdData>(StringComparer.OrdinalIgnoreCase);

		public CExampleUserCache(string strPath)
		{
			foreach (string strLine in File.ReadAllLines(strPath))
			{
				// Only the first colon splits address from properties, so values may contain
				// colons.
				int iColon = strLine.IndexOf(':');
				// Comment lines starting with # and lines without a colon are skipped.
				if (strLine.StartsWith("#") || iColon < 0)
					continue;
				ADQueryResultset properties = new ADQueryResultset();
				foreach (string strPair in strLine.Substring(iColon + 1).Split(';'))
				{
					// Splits at the first '=' only, so a value may contain '='. A pair without
					// '=', such as the empty piece after a trailing ';', is dropped. For example,
					// "x: department=Sales; title=Lead" gives department "Sales" and title "Lead"
					// for the address "x".
					string[] parts = strPair.Split(new[] { '=' }, 2);
					if (parts.Length == 2)
						properties[parts[0].Trim()] = new ADValueString(parts[1].Trim());
				}
				string strAddress = strLine.Substring(0, iColon).Trim();
				// A later line for the same address replaces the earlier one.
				m_users[strAddress] = new UserAdData(strAddress, properties);
			}
		}

		public UserAdData GetUser(UserAddress address, IAgentLogFile logFile)
		{
			UserAdData data = null;
			// A sender not in the file gives null.
			m_users.TryGetValue(address.SmtpAddress, out data);
			return data;
		}
	}

	class CExamplePerson : IEmailPerson
	{
		public CExamplePerson(string strAddress) { Address = new UserAddress(strAddress); }
		public UserAddress Address { get; private set; }
		public UserAddress[] OtherAddresses { get { return new UserAddress[0]; } }
	}

	class CExampleRecipients : List<IEmailPerson>, IRecipientsCollection
	{
	}

	class CExampleImages : List<CContentAttachmentDesc>, IMessageAttachments
	{
		public void Add(IEnumerable<CContentAttachmentDesc> images) { AddRange(images); }
	}

	/// <summary>
	/// A message read from a file: header lines (Format: html, text or rtf; From; To; Subject;
	/// Message-ID), an empty line, then the body.
	/// </summary>
	class CExampleMessage : IMessage
	{
		private CExampleRecipients m_recipients = new CExampleRecipients();
		private CExampleImages m_images = new CExampleImages();
		private CProcessingTrace m_trace = new CProcessingTrace();

		public static CExampleMessage Load(string strPath)
		{
			CExampleMessage message = new CExampleMessage();
			message.MessageTime = DateTime.Now;
			// CRLF becomes LF before splitting, so no line keeps a trailing '\r', and the body is
			// rejoined with '\n' only.
			string[] lines = File.ReadAllText(strPath).Replace("\r\n", "\n").Split('\n');
			int iLine = 0;
			// Headers run up to the first empty line, or to the end when there is none.
			for (; iLine < lines.Length && lines[iLine].Length > 0; iLine++)
			{
				// Each header line needs a colon. The name is matched without regard to case, and
				// unknown names are ignored.
				string[] header = lines[iLine].Split(new[] { ':' }, 2);
				string strValue = header[1].Trim();
				switch (header[0].Trim().ToLowerInvariant())
				{
					case "format":
						// Any Format value other than html or rtf gives plain text.
						message.Format = (strValue == "html") ? EnumMailFormat.formatHtml : (strValue == "rtf") ? EnumMailFormat.formatRtf : EnumMailFormat.formatPureText;
						break;
					case "from":
						message.Sender = new CExamplePerson(strValue);
						break;
					case "to":
						foreach (string strAddress in strValue.Split(','))
							message.m_recipients.Add(new CExamplePerson(strAddress.Trim()));
						break;
					case "subject":
						message.Subject = strValue;
						break;
					case "message-id":
						message.MessageID = strValue;
						break;
				}
			}
			// The body begins after the empty line. For example, the lines "Format: html", "",
			// "<p>Hi</p>" stop the loop at iLine 1, so the body is the single line "<p>Hi</p>".
			// With no empty line iLine equals lines.Length, the count is 0 and the body is empty.
			message.Body = string.Join("\n", lines, Math.Min(iLine + 1, lines.Length), lines.Length - Math.Min(iLine + 1, lines.Length));
			return message;
		}

		public EnumMailFormat Format { get; private set; }
		public string Body { get; private set; }
		public List<CContentAttachmentDesc> Images { get { return m_images; } }

		public IEmailPerson Sender { get; private set; }
		public IRecipientsCollection Recipients { get { return m_recipients; } }
		public string Subject { get; private set; }
		public string MessageID { get; private set; }
		public DateTime MessageTime { get; private set; }
		public IEnumerable<IProcessedAttachment> ProcessedAttachments { get { return new IProcessedAttachment[0]; } }
		/// <summary>
		/// Attachments and Images are the same list, so pictures added through
		/// IMessageAttachments.Add are what Main prints.
		/// </summary>
		public IMessageAttachments Attachments { get { return m_images; } }
		public CProcessingTrace ProcessingTrace { get { return m_trace; } }
		/// <summary>
		/// Matches the UTF-8 used by both body streams, so CMessageBody decodes and encodes the
		/// body with the same encoding this class uses.
		/// </summary>
		public string BodyCharset { get { return "utf-8"; } }

		public Stream GetBodyContentReadStream()
		{
			return new MemoryStream(Encoding.UTF8.GetBytes(Body));
		}

		public Stream GetBodyContentWriteStream()
		{
			// Each call gives a fresh stream; Body changes only when that stream is disposed.
			return new CBodyStream(this);
		}

		/// <summary>
		/// What is written becomes the body when the stream is closed.
		/// </summary>
		private class CBodyStream : MemoryStream
		{
			private CExampleMessage m_message;

			public CBodyStream(CExampleMessage message)
			{
				m_message = message;
			}

			protected override void Dispose(bool disposing)
			{
				// Body is taken from the written bytes before the base Dispose runs. A stream
				// dropped without Dispose leaves Body as it was.
				if (disposing)
					m_message.Body = Encoding.UTF8.GetString(ToArray());
				base.Dispose(disposing);
			}
		}
	}
}
