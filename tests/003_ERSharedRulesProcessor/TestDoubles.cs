using System;
using System.Collections;
using System.Collections.Generic;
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
		public string ProductName { get { return "RulesProcessorTests"; } }
		public void Create(IServicesContainer parentContainer) { }
		public void Reset() { }
		public bool KillAfterSettingsChange { get { return false; } }
	}

	public class CTestContext : IRulesProcessorContext
	{
		public CTestLogFile m_log = new CTestLogFile();
		public CServicesContainerImpl m_services = new CServicesContainerImpl(new CTestConfig());
		public IAgentLogFile AgentLogFile { get { return m_log; } }
		public IServicesContainer Services { get { return m_services; } }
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

		public CTestMessage(params string[] recipients)
		{
			foreach (string strAddress in recipients)
				m_recipients.Add(new CTestPerson(strAddress));
		}

		public IRecipientsCollection Recipients { get { return m_recipients; } }
		public DateTime MessageTime { get; set; }
		public CProcessingTrace ProcessingTrace { get { return m_trace; } }
	}

	/// <summary>
	/// A condition that holds when its predicate says so.
	/// </summary>
	[Serializable]
	public class CTestCondition : IRuleConditionDesc
	{
		public Func<IMessage, bool> m_predicate;
		public CTestCondition(string strName, Func<IMessage, bool> predicate) { DisplayName = strName; m_predicate = predicate; }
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
			m_evaluated.Add(condition.DisplayName);
			return ((CTestCondition)condition).m_predicate(message);
		}
	}
}
