/*
 * Inserts plain-text top and bottom disclaimers into a message body. Proceed fills both disclaimer
 * strings from templates with one CDisclaimerTextPureText, using the sender's directory data for
 * placeholders. It then reads the body and uses CheckIfDisclaimerExists to find copies already
 * present, which it may strip or use to skip a disclaimer. Finally it rebuilds the body as top
 * disclaimer, body, bottom disclaimer. The bottom disclaimer goes at the end of the body or at the
 * offset returned by FindReplyTextPosition. If neither template yields text, the body is neither
 * read nor written.
 */
using System;
using System.Linq;
using System.Text;
using ER.Shared.Settings.Actions;
using C2Common;
using C2Common.LogFile;
using AD;
using Common;
using ER.Shared.RulesProcessor.Text;
using ER.Shared.RulesProcessor.Utils;
using ER.Shared.RulesProcessor.Parser;
using ER.Shared.RulesProcessor.Services;
using ER.Shared.RulesProcessor.Support;

namespace ER.Shared.RulesProcessor.Actions
{
    public class CDisclaimerInserterPureText: CDisclaimerInserter
    {
        public CDisclaimerInserterPureText(IRulesProcessorContext context,
			CRuleActionInsertDisclaimer action, IMessage message): base(context, action, message)
		{
		}

        public override void Proceed()
        {
            string strDisclaimerTop = string.Empty;
            string strDisclaimerBottom = string.Empty;

			//query data for placeholders
            UserAdData uaData = m_context.Cache.GetUser(m_message.Sender.Address, m_context.AgentLogFile);

            // One instance serves both templates. Load clears its value each time, so the top text
            // must be copied into strDisclaimerTop before the bottom Load runs.
            CDisclaimerTextPureText dtt = new CDisclaimerTextPureText(m_context.AgentLogFile);
			dtt.DemoMarker = m_context.DemoMarkers.PlainTextMarker;

            if (m_action.TextTemplates.Top.Visible)
            {
                // In this method the demo marker is never added to the top disclaimer; only the
                // bottom one may carry it.
                dtt.AddDemoMarker = false;
                dtt.Load(m_action.TextTemplates.Top.ParserReadyTemplateText, uaData, m_message, m_context.Services);
                strDisclaimerTop = dtt.Value;
            }

            // This block also runs when the bottom template is hidden but demo markers are on. In
            // that case an empty template is loaded, and AddDemoMarker decides whether a marker is
            // appended.
            if (m_action.TextTemplates.Bottom.Visible ||
                m_context.DemoMarkers.AddMarkers && !this.IgnoreMarkers)
            {
                dtt.AddDemoMarker = m_context.DemoMarkers.AddMarkers && !this.IgnoreMarkers;
                string strTemplate = string.Empty;
                if (m_action.TextTemplates.Bottom.Visible)
                {
                    strTemplate = m_action.TextTemplates.Bottom.ParserReadyTemplateText;
                }
                dtt.Load(strTemplate, uaData, m_message, m_context.Services);
                strDisclaimerBottom = dtt.Value;
            }

            // Returns before the body is read when neither disclaimer produced any text.
            if (strDisclaimerTop.Length < 1 && strDisclaimerBottom.Length < 1)
                return; //no diclaimer defined

            string strBody = CMessageBody.MessageBodyRead(m_message);

            // Both checks run against the current body, so if the old top disclaimer is removed
            // here, the bottom check below sees the trimmed body.
            if (CheckIfDisclaimerExists(strBody, strDisclaimerTop))
            {
                m_context.AgentLogFile.LogInfoMessage(
                    "Top text disclaimer already exists in the message body.", EnumC2LogFileLevel.low);
                // Removal and skipping are separate options. With removal on and
                // DoNotInsertIfAlreadyExists off, the old copy is stripped and a fresh one is
                // inserted below, which replaces it.
                if (m_action.Options.Top.RemoveExistingDisclaimer)
                {
                    m_context.AgentLogFile.LogInfoMessage(
                        "Removing old top text disclaimer.", EnumC2LogFileLevel.low);
                    CTextProcessor processor = new CTextProcessor();
                    processor.PutText(strBody);
                    // Remove disclaimer with added spaces. Remove empty lines in the text
                    processor.RemoveText(strDisclaimerTop, true, true);
                    strBody = processor.GetText();
                }
                if (m_action.Options.Top.DoNotInsertIfAlreadyExists)
                {
                    strDisclaimerTop = string.Empty;
                }
            }

            if (CheckIfDisclaimerExists(strBody, strDisclaimerBottom))
            {
                m_context.AgentLogFile.LogInfoMessage(
                    "Bottom text disclaimer already exists in the message body.", EnumC2LogFileLevel.low);
                if (m_action.Options.Bottom.RemoveExistingDisclaimer)
                {
                    m_context.AgentLogFile.LogInfoMessage(
                        "Removing old bottom text disclaimer.", EnumC2LogFileLevel.low);
                    CTextProcessor processor = new CTextProcessor();
                    processor.PutText(strBody);
                    // Remove disclaimer with added spaces. Remove empty lines in the text
                    processor.RemoveText(strDisclaimerBottom, true, true);
                    strBody = processor.GetText();
                }
                if (m_action.Options.Bottom.DoNotInsertIfAlreadyExists)
                {
                    strDisclaimerBottom = string.Empty;
                }
            }

            // Both disclaimers may have been cleared by the already-exists options. The body is
            // still written back because an old disclaimer may have been stripped from it above.
            if (strDisclaimerTop.Length < 1 && strDisclaimerBottom.Length < 1)
            {
                CMessageBody.MessageBodyWrite(m_message, strBody);
                return; //no diclaimer defined
            }

            StringBuilder strBuidler = new StringBuilder();

            if (strDisclaimerTop.Length > 0)
            {
                strBuidler.Append(strDisclaimerTop);
				// With IsMultiDisclaimer a newline separates the top disclaimer from the body.
				if (m_action.Options.IsMultiDisclaimer)
				{
					strBuidler.Append("\n");
				}
            }

            if (strDisclaimerBottom.Length > 0)
            {
                // -1 means the end of the body. It changes only when the reply-text option is set
                // and the finder returns an offset.
                int iPosition = -1;
                if (m_action.Options.Bottom.InsertOptions == CDisclaimerOptionsBottom.EnumInsertOption.DirectlyAfterReplyText)
                {
                    iPosition = FindReplyTextPosition(strBody);
                    if (iPosition >= 0)
                    {
                        m_context.AgentLogFile.LogInfoMessage("Disclaimer will be inserted directly after response text.", EnumC2LogFileLevel.medium);
                    }
                }
                
                if (iPosition < 0)
                {
    	            strBuidler.Append(strBody); //append body default position (end of body)
					if (m_action.Options.IsMultiDisclaimer)
					{
						strBuidler.Append("\n");
					}
					strBuidler.Append(strDisclaimerBottom); //append bottom disclaimer - (ends of body)
				}
                else
                {
                    // Example: body "Thanks\nOld text" with position 7 splits into "Thanks\n" and
                    // "Old text", and the bottom disclaimer goes between them.
                    string strBody1 = strBody.Substring(0, iPosition);
                    string strBody2 = strBody.Substring(iPosition);
                    strBuidler.Append(strBody1);
					if (m_action.Options.IsMultiDisclaimer)
					{
						strBuidler.Append("\n");
					}
					strBuidler.Append(strDisclaimerBottom);
                    strBuidler.Append(strBody2);
                }
            }
            else
            {
                strBuidler.Append(strBody); //append body default position (end of body)
            }

			//write message
			CMessageBody.MessageBodyWrite(m_message, strBuidler.ToString());
        }

        /// <summary>
        /// Asks the position-finder service for an offset into the plain body. A null result is
        /// logged and turned into -1, so Proceed falls back to the end of the body. Newlines in the
        /// description are replaced with spaces so the log entry stays on one line.
        /// </summary>
        private int FindReplyTextPosition(string strBody)
        {
            CServiceDisclaimerPositionFinder service = m_context.Services.GetService<CServiceDisclaimerPositionFinder>();

            TextProcessors.CDisclaimerPositionFinderResult result = service.FindInPureText(m_context.AgentLogFile, strBody);
            if (result == null)
            {
                m_context.AgentLogFile.LogInfoMessage("Failed to find PureText disclaimer position.");
                return -1;
            }
            else
            {
                string strDescription = result.Description.Replace('\n', ' ');
                m_context.AgentLogFile.LogInfoMessage(string.Format("PureText disclaimer position found: {0}, '{1}'",
                    result.Position, strDescription), EnumC2LogFileLevel.low);
                return result.Position;
            }
        }

        /// <summary>
        /// Returns false (not present) when no finder service is available, so no disclaimer is
        /// removed or skipped.
        /// </summary>
        private bool CheckIfDisclaimerExists(string strBody, string strDisclaimer)
        {
            CServiceDisclaimerFinder service = GetDisclaimerFinderService();
            if (service == null)
            {
                return false;
            }

            return service.FindPureText(strDisclaimer, strBody);
        }
    }
}
