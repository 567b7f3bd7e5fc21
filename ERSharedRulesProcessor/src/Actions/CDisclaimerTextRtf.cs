/*
 * Builds the RTF text of one disclaimer from a template, read back through Value. The caller sets
 * DemoMarker and AddDemoMarker before each Load, and one instance can serve several templates in
 * turn. Load copies the template into an RTF processor, replaces placeholders when user data is
 * given, appends the demo marker at the end when AddDemoMarker is set, and takes the processor's
 * RTF as the result. Processor errors are logged rather than thrown.
 */
using System;
using ER.Shared.RulesProcessor.RTF;
using ER.Shared.RulesProcessor.Parser;
using AD;
using Common;
using C2Common;
using C2Common.LogFile;
using ER.Shared.RulesProcessor.Services;

namespace ER.Shared.RulesProcessor.Actions
{
    /// <summary>
    /// Builds an RTF disclaimer with placeholders replaced and an optional demo marker, using the
    /// RTF processor.
    /// </summary>
    public class CDisclaimerTextRtf
    {
        private string m_strDisclaimer;
        private bool m_bAddDemoMarker;
        private IAgentLogFile m_logFile;
		private string m_demoMarker;

        public CDisclaimerTextRtf(IAgentLogFile logFile)
        {
            m_logFile = logFile;
        }

        public bool AddDemoMarker
        {
            set { m_bAddDemoMarker = value; }
            get { return m_bAddDemoMarker; }
        }

		public void Load(string strDisclaimer, UserAdData userData, IMessage message, IServicesContainer services)
		{
			this.Load(strDisclaimer, userData, message, services, null);
		}

        public void Load(string strDisclaimer, UserAdData userData,
			IMessage message, IServicesContainer services, IPlaceholderValueCalculator placeholdersCalculator)
        {
            // Reset first so a reused instance does not carry over the previous template's result.
            m_strDisclaimer = string.Empty;

            try
            {
                // Without user data the template's fields stay as they are and, as in the
                // plain-text class, the demo marker is still added.
                if (null == userData)
                {
                    m_logFile.LogInfoMessage("No data passed to loader. Fields are not replaced.", EnumC2LogFileLevel.medium);
                    m_strDisclaimer = strDisclaimer;
                    // With markers on, execution falls through: the raw template goes into the
                    // processor unchanged and only the marker is appended.
                    if (!m_bAddDemoMarker)
                        return;
                }

                m_logFile.LogInfoMessage("Creating RTF processor.", EnumC2LogFileLevel.medium);
                using (CRtfProcessor processor = new CRtfProcessor())
                {
                    // An empty template gives a marker-only RTF document when markers are on,
                    // otherwise an empty value.
                    if (string.IsNullOrEmpty(strDisclaimer))
                    {
                        m_logFile.LogInfoMessage("Empty disclaimer passed to loader. Exiting.", EnumC2LogFileLevel.medium);
                        if (m_bAddDemoMarker)
                        {
                            processor.InsertRTF(EnumInsertPosition.AtTheEnd, m_demoMarker);
                            m_strDisclaimer = processor.GetRTF();
                        }

                        return;
                    }

                    processor.PutRTF(strDisclaimer);
                    m_logFile.LogInfoMessage("Replacing placeholders.", EnumC2LogFileLevel.medium);

					// This guard is needed because the no-data path also reaches this point when
					// markers are on.
					if (null != userData)
						processor.ReplacePlaceHolders(new CParserParams(userData, message, m_logFile, services), placeholdersCalculator);

                    // The marker is inserted after placeholder replacement, so the marker text
                    // itself is never scanned for placeholders.
                    if (m_bAddDemoMarker)
                    {
                        processor.InsertRTF(EnumInsertPosition.AtTheEnd, m_demoMarker);
                    }

                    m_strDisclaimer = processor.GetRTF();
                }
            }
            catch(CTxTextControlCallerException ex)
            {
                // Text-control caller failures are logged as a short message, other exceptions in
                // full. Either way Value keeps what was set before the failure, which is the raw
                // template on the no-data path and empty otherwise.
                m_logFile.LogInfoMessage(string.Format(
                    "Failed to load RTF disclaimer. {0}", ex.Message));
            }
            catch (Exception ex)
            {
                m_logFile.LogException(ex, "Failed to load RTF disclaimer.");
            }
        }

        public string Value
        {
            get { return m_strDisclaimer; }
        }

		public string DemoMarker
		{
			get
			{
				return m_demoMarker;
			}
			set
			{
				m_demoMarker = value;
			}
		}
	}
}
