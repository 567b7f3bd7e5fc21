/*
 * Supplies in-memory implementations of the rules-processor interfaces so tests can run rules
 * without a mail server, directory or disk-backed cache. CTestContext bundles a log, a services
 * container, a user cache and demo markers, and CTestMessage holds sender, recipients, body,
 * attachments and trace in public fields that tests set and inspect. Condition evaluation goes
 * through CTestExecutor, which runs the delegate inside each CTestCondition. CTemplates builds
 * RTF, plain text and HTML spans with placeholder blobs the way templates store them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using AD;
using Common;
using ER.Shared.RulesProcessor;
using ER.Shared.RulesProcessor.Conditions;
using ER.Shared.RulesProcessor.Trace;
using ER.Shared.Settings.Conditions;

namespace Tests.RulesProcessor
{
	/// <summary>
	/// The mail-server agent's side, in its plainest form.
	/// </summary>
	public class CTestLogFile : IAgentLogFile
	{
		/// <summary>
		/// Every log call lands in this one list whatever its level or kind, so tests can search it
		/// without knowing which method logged.
		/// </summary>
		public List<string> m_messages = new List<string>();
		public void LogInfoMessage(string strMessage) { m_messages.Add(strMessage); }
		public void LogInfoMessage(string strMessage, C2Common.LogFile.EnumC2LogFileLevel level) { m_messages.Add(strMessage); }
		public void LogErrorMessage(string strMessage) { m_messages.Add(strMessage); }
		public void LogException(Exception ex, string strMessage) { m_messages.Add(strMessage + ": " + ex); }
		public void SystemEventLogError(string strErrorMessage) { m_messages.Add(strErrorMessage); }
		public void SystemEventLogWarning(string strErrorMessage) { m_messages.Add(strErrorMessage); }
	}

	public class CTestConfig : IServiceCommonConfig
	{
		/// <summary>
		/// A fixed name, so every context built with this config shares one product name.
		/// </summary>
		public string ProductName { get { return "RulesProcessorTests"; } }
		public void Create(IServicesContainer parentContainer) { }
		public void Reset() { }
		public bool KillAfterSettingsChange { get { return false; } }
	}

	public class CTestContext : IRulesProcessorContext
	{
		public CTestLogFile m_log = new CTestLogFile();
		/// <summary>
		/// Each context builds its own container on a new CTestConfig.
		/// </summary>
		public CServicesContainerImpl m_services = new CServicesContainerImpl(new CTestConfig());
		public CTestCache m_cache = new CTestCache();
		public IAgentLogFile AgentLogFile { get { return m_log; } }
		public IServicesContainer Services { get { return m_services; } }
		public IUserDataCache Cache { get { return m_cache; } }
		public CTestDemoMarkers m_markers = new CTestDemoMarkers();
		public IDemoMarkers DemoMarkers { get { return m_markers; } }
		public bool HexHtmlEntities { get; set; }
		public bool RunningUnderExchange { get; set; }
	}

	public class CTestDemoMarkers : IDemoMarkers
	{
		public bool AddMarkers { get; set; }
		public string HtmlMarker { get { return "<i>demo</i>"; } }
		public string PlainTextMarker { get { return "[demo]"; } }
		/// <summary>
		/// Built through TX Text Control on every read, so each access creates and disposes an
		/// editor control.
		/// </summary>
		public string RtfMarker { get { return CTemplates.Rtf("[demo]"); } }
	}

	public class CTestAttachments : List<CContentAttachmentDesc>, IMessageAttachments
	{
		public void Add(IEnumerable<CContentAttachmentDesc> images) { AddRange(images); }
	}

	/// <summary>
	/// A stream whose content goes to the message when it is closed.
	/// </summary>
	public class CBodyWriteStream : MemoryStream
	{
		private CTestMessage m_message;
		public CBodyWriteStream(CTestMessage message) { m_message = message; }
		/// <summary>
		/// Only an explicit Dispose copies the bytes into the message, decoded as UTF-8 to match
		/// BodyCharset, and counts one write. Content written to a stream that is never disposed is
		/// lost, and a second stream replaces the body rather than appending to it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_message.m_strBody = Encoding.UTF8.GetString(ToArray());
				m_message.m_iBodyWrites++;
			}
			base.Dispose(disposing);
		}
	}

	public class CTestCache : Dictionary<string, UserAdData>, IUserDataCache
	{
		/// <summary>
		/// Each pair becomes one resultset property; storing through the indexer replaces any user
		/// already held under the same address.
		/// </summary>
		public UserAdData Add(string strAddress, params KeyValuePair<string, IADValue>[] properties)
		{
			ADQueryResultset resultset = new ADQueryResultset();
			foreach (KeyValuePair<string, IADValue> property in properties)
				resultset.Add(property.Key, property.Value);
			return this[strAddress] = new UserAdData(strAddress, resultset);
		}

		/// <summary>
		/// Looks up by the exact SMTP address string with the dictionary's default comparer and
		/// returns null when none is stored; the log file is not used.
		/// </summary>
		public UserAdData GetUser(UserAddress address, IAgentLogFile logFile)
		{
			UserAdData data = null;
			TryGetValue(address.SmtpAddress, out data);
			return data;
		}
	}

	public class CTestAttachment : IProcessedAttachment
	{
		public CTestAttachment(string strFileName, string strFilePath) { FileName = strFileName; FilePath = strFilePath; }
		public string FileName { get; private set; }
		public string FilePath { get; private set; }
	}

	public class CTestPerson : IEmailPerson
	{
		public CTestPerson(string strAddress) { Address = new UserAddress(strAddress); }
		public UserAddress Address { get; private set; }
		public UserAddress[] OtherAddresses { get { return new UserAddress[0]; } }
	}

	public class CTestRecipients : List<IEmailPerson>, IRecipientsCollection
	{
	}

	public class CTestMessage : IMessage
	{
		public CTestRecipients m_recipients = new CTestRecipients();
		public CProcessingTrace m_trace = new CProcessingTrace();

		/// <summary>
		/// One CTestPerson is made per recipient string, in the order given; the sender is fixed.
		/// </summary>
		public CTestMessage(params string[] recipients)
		{
			Sender = new CTestPerson("sender@x.com");
			foreach (string strAddress in recipients)
				m_recipients.Add(new CTestPerson(strAddress));
		}

		public IEmailPerson Sender { get; set; }
		public IRecipientsCollection Recipients { get { return m_recipients; } }
		public string Subject { get; set; }
		public string MessageID { get; set; }
		public DateTime MessageTime { get; set; }
		public List<IProcessedAttachment> m_attachments = new List<IProcessedAttachment>();
		public IEnumerable<IProcessedAttachment> ProcessedAttachments { get { return m_attachments; } }
		public CProcessingTrace ProcessingTrace { get { return m_trace; } }
		public CTestAttachments m_images = new CTestAttachments();
		public IMessageAttachments Attachments { get { return m_images; } }
		public string m_strBody = "";
		public int m_iBodyWrites;
		/// <summary>
		/// Each call returns a new stream over the current body, so reads never share a position.
		/// </summary>
		public Stream GetBodyContentReadStream() { return new MemoryStream(Encoding.UTF8.GetBytes(m_strBody)); }
		public Stream GetBodyContentWriteStream() { return new CBodyWriteStream(this); }
		public string BodyCharset { get { return "utf-8"; } }
	}

	/// <summary>
	/// A condition that holds when its predicate says so.
	/// </summary>
	[Serializable]
	public class CTestCondition : IRuleConditionDesc
	{
		public Func<IMessage, bool> m_predicate;
		public CTestCondition(string strName, Func<IMessage, bool> predicate) { DisplayName = strName; m_predicate = predicate; }
		/// <summary>
		/// Wraps a constant result in a predicate that ignores the message.
		/// </summary>
		public CTestCondition(string strName, bool bResult) : this(strName, m => bResult) { }
		public string DisplayName { get; private set; }
	}

	/// <summary>
	/// Evaluates test conditions and records which ones it was asked about.
	/// </summary>
	public class CTestExecutor : IExecutorCondition
	{
		public List<string> m_evaluated = new List<string>();
		public bool Proceed(IRuleConditionDesc condition, IMessage message, CTraceConditions trace)
		{
			// The name is recorded before evaluation, so it appears even if the predicate throws;
			// the cast throws InvalidCastException for any condition that is not a CTestCondition.
			m_evaluated.Add(condition.DisplayName);
			return ((CTestCondition)condition).m_predicate(message);
		}
	}

	/// <summary>
	/// Templates as the editor writes them.
	/// </summary>
	public static class CTemplates
	{
		/// <summary>
		/// RTF of the parts: text as it is, each placeholder as a text field carrying its blob.
		/// </summary>
		public static string Rtf(params object[] parts)
		{
			using (TXTextControl.ServerTextControl control = new TXTextControl.ServerTextControl(""))
			{
				control.Create();
				foreach (object part in parts)
				{
					// Moving the selection start to the largest index places each part after
					// everything already inserted.
					control.Selection.Start = int.MaxValue;
					IPlaceholderDesc placeholder = part as IPlaceholderDesc;
					if (placeholder == null)
					{
						// Any part that is not a placeholder is cast to string, so other types
						// throw InvalidCastException.
						control.Selection.Text = (string)part;
						continue;
					}
					TXTextControl.TextField field = new TXTextControl.TextField();
					// The field shows the display name in braces, while its Name carries the blob
					// from PlaceholderToBlob.
					field.Text = "{" + placeholder.DisplayName + "}";
					field.Name = ER.Shared.Placeholders.Utils.CPlaceholderHelper.PlaceholderToBlob(placeholder);
					control.TextFields.Add(field);
				}
				string strRtf;
				control.Save(out strRtf, TXTextControl.StringStreamType.RichTextFormat);
				return strRtf;
			}
		}

		public static string Text(string strRtf)
		{
			using (TXTextControl.ServerTextControl control = new TXTextControl.ServerTextControl(""))
			{
				control.Create();
				// Round-trips the RTF through a fresh control and returns its plain text.
				control.Load(strRtf, TXTextControl.StringStreamType.RichTextFormat);
				return control.Text;
			}
		}

		/// <summary>
		/// The span the editor writes for a placeholder in HTML.
		/// </summary>
		public static string Span(IPlaceholderDesc placeholder)
		{
			// Doubled braces are literal, so a placeholder named Name yields an alt holding its
			// blob and the text {Name}.
			return string.Format("<span class=\"placeholder\" alt=\"{0}\">{{{1}}}</span>",
				ER.Shared.Placeholders.Utils.CPlaceholderHelper.PlaceholderToBlob(placeholder), placeholder.DisplayName);
		}
	}
}
