/*
 * Builds the HTML text of a disclaimer from a template. Load may cut the template down to its body
 * content. It runs CParserHtml when user data or a base URL is given, adds a demo marker when
 * asked, may encode HTML entities, and ends with a <br> when the body was extracted. ParseImages,
 * ExtractHtmlBody, EncodeHtmlEntities, AddDemoMarker and DemoMarker take effect only if set before
 * Load; the result is read from Value.
 */
using System;
using ER.Shared.RulesProcessor.Parser;
using AD;
using Common;
using C2Common;

namespace ER.Shared.RulesProcessor.Actions
{
    public class CDisclaimerTextHtml
    {
        private string m_strDisclaimer;
        private bool m_bAddDemoMarker;
        private IAgentLogFile m_logFile;
		private string m_demoMarker;

		private bool m_bParseImages = true;
        private bool m_bHexHtmlEntities = true;
		protected bool m_bExtractHtmlBody = true;
		private bool m_bEncodeHtmlEntities = true;

		public CDisclaimerTextHtml(bool bHexHtmlEntities, IAgentLogFile logFile)
		{
			m_logFile = logFile;
			m_bHexHtmlEntities = bHexHtmlEntities;
		}

		public bool AddDemoMarker
		{
			set { m_bAddDemoMarker = value; }
			get { return m_bAddDemoMarker; }
		}

		public void Load(string strDisclaimerText, string strHtmlBaseUrl, UserAdData userData,
			IMessage message, CContentImagesContainer contentImages, IServicesContainer services)
		{
			Load(strDisclaimerText, strHtmlBaseUrl, userData, message, contentImages, services, null);
		}

		public void Load(string strDisclaimerText, string strHtmlBaseUrl,
			UserAdData userData, IMessage message, CContentImagesContainer contentImages, IServicesContainer services, IPlaceholderValueCalculator placeholdersCalculator)
		{
			// Cleared first so the early returns below leave either empty text or only the marker.
			m_strDisclaimer = "";

			// An empty template gives a Value of the encoded marker alone, or empty text; no
			// trailing <br> is added on this path.
			if (string.IsNullOrEmpty(strDisclaimerText))
			{
				AddMarker();
				m_strDisclaimer = CHtmlHelpers.EncodeHtmlEntities(m_strDisclaimer, m_bHexHtmlEntities);
				return;
			}

			#region Extract Html Body

			if (m_bExtractHtmlBody)
			{
				strDisclaimerText = CHtmlHelpers.ExtractHtmlBody(strDisclaimerText, true).Trim();
			}

			if (strDisclaimerText.Length < 1)
			{
				AddMarker();
				m_strDisclaimer = CHtmlHelpers.EncodeHtmlEntities(m_strDisclaimer, m_bHexHtmlEntities);
				return;
			}

			#endregion

			bool bParsePlaceholders = ( null != userData );

			// With no user data and no base URL the parser is skipped and the text is used as is,
			// so images are not processed either.
			if (!bParsePlaceholders && string.IsNullOrEmpty(strHtmlBaseUrl))
			{
				m_strDisclaimer = strDisclaimerText;
			}
			else
			{
				CParserHtml parser = new CParserHtml(strHtmlBaseUrl, contentImages);

				// Placeholders are replaced only when user data exists; the parser may still run
				// only because a base URL was given.
				parser.ReplacePlaceholders = bParsePlaceholders;
				parser.ProcessImages = m_bParseImages;

				if (placeholdersCalculator != null)
				{
					parser.CustomPlaceholdersCalculator = placeholdersCalculator;
				}

				parser.Proceed(strDisclaimerText, new CParserParams(userData, message, m_logFile, services));
				m_strDisclaimer = parser.Result;
			}

            AddMarker();

            if (m_bEncodeHtmlEntities)
            {
                m_strDisclaimer = CHtmlHelpers.EncodeHtmlEntities(m_strDisclaimer, m_bHexHtmlEntities);
            }

            // The trailing <br> is added only to extracted body fragments, never to full
            // documents.
            if (m_bExtractHtmlBody)
			{
				m_strDisclaimer += "<br>";
			}
		}

		/// <summary>
		/// For an extracted fragment the marker is appended. For a full document it goes just
		/// before the closing body tag, and nothing is added if that tag is missing or starts at
		/// index 0.
		/// </summary>
		private void AddMarker()
		{
			if (!m_bAddDemoMarker)
			{
				return;
			}

			if (m_bExtractHtmlBody)
			{
				m_strDisclaimer += m_demoMarker;
			}
			else
			{
				//place marker before </body> tag
				System.Text.RegularExpressions.Group group = CHtmlHelpers.FindHtmlTag("/body", m_strDisclaimer);
				if (null != group)
				{
					int iPos = group.Index;
					if (iPos > 0)
					{
						string strRes1 = m_strDisclaimer.Substring(0, iPos);
						string strRes2 = m_strDisclaimer.Substring(iPos);
						m_strDisclaimer = strRes1 + m_demoMarker + strRes2;
					}
				}//end if group
			}//end if else
		}

		public string Value
        {
            get { return m_strDisclaimer; }
        }

		public bool ParseImages
		{
			get
			{
				return m_bParseImages;
			}
			set
			{
				m_bParseImages = value;
			}
		}

		public bool ExtractHtmlBody
		{
			get
			{
				return m_bExtractHtmlBody;
			}
			set
			{
				m_bExtractHtmlBody = value;
			}
		}

        public bool EncodeHtmlEntities
        {
            get
            {
                return m_bEncodeHtmlEntities;
            }
            set
            {
                m_bEncodeHtmlEntities = value;
            }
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
