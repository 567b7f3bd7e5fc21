/*
 * Builds plain-text disclaimer text from a template. Load runs the template through
 * CParserPureText when user data is present, otherwise keeps it unchanged, then appends DemoMarker
 * if AddDemoMarker is set; the result is read from Value.
 */
using Common;
using AD;
using ER.Shared.RulesProcessor.Parser;
using C2Common;
using ER.Shared.RulesProcessor.Services;

namespace ER.Shared.RulesProcessor.Actions
{
    public class CDisclaimerTextPureText
    {
        private string m_strDisclaimer;
        private bool m_bAddDemoMarker;
        private IAgentLogFile m_logFile;
		private string m_demoMarker;

        public CDisclaimerTextPureText(IAgentLogFile logFile)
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
			Load(strDisclaimer, userData, message, services, null);
        }

		public void Load(string strDisclaimer, UserAdData userData, IMessage message, IServicesContainer services, IPlaceholderValueCalculator placeholdersCalculator)
		{
			m_strDisclaimer = "";
			// Without user data the template is kept as written, placeholders included, and only
			// the marker step runs.
			if (null == userData)
			{
				m_strDisclaimer = strDisclaimer;
				this.AddMarker();
				return;
			}

			CParserPureText parser = new CParserPureText();
			// A custom calculator, when given, is handed to the parser before Proceed so it takes
			// part in placeholder replacement.
			if (placeholdersCalculator != null)
			{
				parser.CustomPlaceholdersCalculator = placeholdersCalculator;
			}
			parser.Proceed(strDisclaimer, new CParserParams(userData, message, m_logFile, services));

			m_strDisclaimer = parser.Result;

			this.AddMarker();
		}

		/// <summary>
		/// Runs after either branch of Load, so the marker always ends up at the very end of Value.
		/// </summary>
		private void AddMarker()
		{
			if (m_bAddDemoMarker)
			{
				m_strDisclaimer += m_demoMarker;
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
