/*
 * Inserts RTF top and bottom disclaimers into an RTF message body. Proceed loads both templates
 * through one CDisclaimerTextRtf and then uses two CRtfProcessor instances. rtfReader only
 * converts RTF to plain text for presence checks and the reply-position search; rtfProcessor holds
 * the body and receives the insertions. The top disclaimer is inserted first, and the plain text
 * is re-derived before the bottom is handled, so the bottom check and position search see the top
 * already in place. The body is written back only when at least one insertion happened.
 */
using System;
using ER.Shared.Settings.Actions;
using C2Common;
using C2Common.LogFile;
using AD;
using ER.Shared.RulesProcessor.RTF;
using Common;
using ER.Shared.RulesProcessor.Utils;
using ER.Shared.RulesProcessor.Parser;
using ER.Shared.RulesProcessor.Services;
using ER.Shared.RulesProcessor.Support;

namespace ER.Shared.RulesProcessor.Actions
{
    public class CDisclaimerInserterRtf: CDisclaimerInserter
    {
        public CDisclaimerInserterRtf(IRulesProcessorContext context,
			CRuleActionInsertDisclaimer action, IMessage message): base(context, action, message)
		{
		}

        public override void Proceed()
        {
            m_context.AgentLogFile.LogInfoMessage(
                "RTF disclaimer inserter started.", EnumC2LogFileLevel.medium);

			//query data for placeholders
            UserAdData uaData = m_context.Cache.GetUser(m_message.Sender.Address, m_context.AgentLogFile);

            // Shared by both template loads; each result is copied out of Value right after its
            // Load.
            CDisclaimerTextRtf dtr = new CDisclaimerTextRtf(m_context.AgentLogFile);
			dtr.DemoMarker = m_context.DemoMarkers.RtfMarker;

            string strDisclaimerTopRtf = string.Empty;
            string strDisclaimerBottomRtf = string.Empty;

            if (m_action.RtfTemplates.Top.Visible)
            {
                m_context.AgentLogFile.LogInfoMessage("Loading top RTF disclaimer template", EnumC2LogFileLevel.medium);
                // The top disclaimer never gets the demo marker; only the bottom load may add it.
                dtr.AddDemoMarker = false;
                dtr.Load(m_action.RtfTemplates.Top.TemplateText, uaData, m_message, m_context.Services);
                strDisclaimerTopRtf = dtr.Value;
            }

            // This block also runs when the bottom template is hidden but demo markers are on. An
            // empty template is then loaded so the marker can still be produced.
            if (m_action.RtfTemplates.Bottom.Visible ||
                m_context.DemoMarkers.AddMarkers && !this.IgnoreMarkers)
            {
                dtr.AddDemoMarker = m_context.DemoMarkers.AddMarkers && !this.IgnoreMarkers;
                string strBTemplate = string.Empty;
                if (m_action.RtfTemplates.Bottom.Visible)
                {
                    strBTemplate = m_action.RtfTemplates.Bottom.TemplateText;
                }
                m_context.AgentLogFile.LogInfoMessage("Loading bottom RTF disclaimer template", EnumC2LogFileLevel.medium);
                dtr.Load(strBTemplate, uaData, m_message, m_context.Services);
                strDisclaimerBottomRtf = dtr.Value;
            }

            // Returns before the body is read when both loads produced empty text, leaving the
            // message unchanged.
            if (strDisclaimerTopRtf.Length < 1 && strDisclaimerBottomRtf.Length < 1)
            {
                //no diclaimer defined
                m_context.AgentLogFile.LogInfoMessage("Both top and bottom disclaimers are empty. Message was not modified.");
                return;
            }

			// Read existing rtf body
			string strBody = CMessageBody.MessageBodyRead(m_message);

            // rtfReader is a scratch converter. Each ConvertRtfToText call replaces its content
            // with PutRTF, so it serves every conversion without touching rtfProcessor.
            using (CRtfProcessor rtfReader = new CRtfProcessor())
            {
                // Convert rtfTop to text
                string strDisclaimerTopText = string.Empty;
                // The plain-text form of a disclaimer is needed only for the already-exists check,
                // so it is produced only when that option is on and stays empty otherwise.
                if (m_action.Options.Top.DoNotInsertIfAlreadyExists)
                {
                    strDisclaimerTopText = ConvertRtfToText(rtfReader, strDisclaimerTopRtf);
                }
                // Convert rtfBottom to text
                string strDisclaimerBottomText = string.Empty;
                if (m_action.Options.Bottom.DoNotInsertIfAlreadyExists)
                {
                    strDisclaimerBottomText = ConvertRtfToText(rtfReader, strDisclaimerBottomRtf);
                }
                // The plain text of the body feeds both the presence checks and the reply-position
                // search.
                string strBodyText = ConvertRtfToText(rtfReader, strBody);

                using (CRtfProcessor rtfProcessor = new CRtfProcessor())
                {
                    rtfProcessor.PutRTF(strBody);

                    bool bodyChanged = false;

                    if (!string.IsNullOrEmpty(strDisclaimerTopRtf))
                    {
                        // An existing copy only causes the insertion to be skipped; nothing is
                        // removed from the body on this path.
                        if (m_action.Options.Top.DoNotInsertIfAlreadyExists &&
                            CheckIfDisclaimerExists(strBodyText, strDisclaimerTopText))
                        {
                            m_context.AgentLogFile.LogInfoMessage(
                                "Top RTF disclaimer already exists in the message body.", EnumC2LogFileLevel.low);
                        }
                        else
                        {
                            rtfProcessor.InsertRTF(
                                EnumInsertPosition.AtTheBeginning, strDisclaimerTopRtf, m_action.Options.IsMultiDisclaimer);
                            bodyChanged = true;
                        }
                    }

                    // After a top insertion the plain text is re-derived from rtfProcessor. The
                    // bottom presence check and reply-position search then run on the body as it
                    // now stands, top disclaimer included.
                    if (bodyChanged)
                    {
                        // Update strBodyText so we can check the bottom
                        string newBody = rtfProcessor.GetRTF();
                        strBodyText = ConvertRtfToText(rtfReader, newBody);
                    }

                    if (!string.IsNullOrEmpty(strDisclaimerBottomRtf))
                    {
                        if (m_action.Options.Bottom.DoNotInsertIfAlreadyExists &&
                            CheckIfDisclaimerExists(strBodyText, strDisclaimerBottomText))
                        {
                            m_context.AgentLogFile.LogInfoMessage(
                                "Bottom RTF disclaimer already exists in the message body.", EnumC2LogFileLevel.low);
                        }
                        else
                        {
                            int iPosition = -1;
                            if (m_action.Options.Bottom.InsertOptions == CDisclaimerOptionsBottom.EnumInsertOption.DirectlyAfterReplyText)
                            {
                                // The offset comes from searching the plain-text conversion and is
                                // passed unchanged to the integer overload of InsertRTF.
                                iPosition = FindReplyTextPosition(strBodyText);
                                if (iPosition >= 0)
                                {
                                    rtfProcessor.InsertRTF(iPosition,
                                        strDisclaimerBottomRtf, m_action.Options.IsMultiDisclaimer);
                                }
                                else
                                {
                                    // No reply position was found, so the disclaimer goes at the
                                    // end, as with the end option.
                                    rtfProcessor.InsertRTF(
                                        EnumInsertPosition.AtTheEnd, strDisclaimerBottomRtf, m_action.Options.IsMultiDisclaimer);
                                }
                            }
                            else
                            {
                                rtfProcessor.InsertRTF(
                                    EnumInsertPosition.AtTheEnd, strDisclaimerBottomRtf, m_action.Options.IsMultiDisclaimer);
                            }

                            bodyChanged = true;
                        }
                    }

                    // When both disclaimers were skipped as already present, nothing is written
                    // and the stored body stays as it was.
                    if (bodyChanged)
                    {
                        m_context.AgentLogFile.LogInfoMessage("Top/Bottom RTF disclaimers inserted in the message.");
                        string strRTFToWrite = rtfProcessor.GetRTF();
                        CMessageBody.MessageBodyWrite(m_message, strRTFToWrite);
                    }
                    else
                    {
                        m_context.AgentLogFile.LogInfoMessage(
                            "Top/Bottom RTF disclaimers - message body was not modified.");
                    }
                }
            }
        }

        /// <summary>
        /// Corrects input index for rich-text-specific position value.
        /// </summary>
        /// <remarks>
        /// iInsertDislaimerPosition is a position for pure-text string.
        /// In rich text representation of the same body there might be lots of additional
        /// symbols including "\r\n" sequences.
        /// </remarks>
        private int CorrectInputPosition(
            int iInsertDislaimerPosition, string strBodyPureText)
        {
            // -1 is the not-found value and is returned untouched.
            if (iInsertDislaimerPosition == -1)
            {
                return iInsertDislaimerPosition; //just skip this
            }

            int iPosition = iInsertDislaimerPosition;

            // A position beyond the text or below zero makes Substring throw. The empty catch then
            // leaves iPosition at the uncorrected input.
            try
            {
                // get substring position
                string strSubString = strBodyPureText.Substring(0, iInsertDislaimerPosition);
                int iNumN = 0;
                for (int i = 0; i < strSubString.Length; i++)
                {
                    if (strSubString[i] == '\n')
                    {
                        iNumN += 1;
                    }
                }
                // Each '\n' before the position is subtracted, then one is added. Example:
                // position 10 with two '\n' before it gives 10 - 2 + 1 = 9.
                iPosition = iInsertDislaimerPosition - iNumN + 1;
            }
            catch
            {
            }

            // Clamps negative results to 0. Example: an input of -5 makes Substring throw,
            // iPosition keeps -5, and it becomes 0 here.
            if (iPosition < 0)
            {
                iPosition = 0;
            }

            return iPosition;
        }

        /// <summary>
        /// Proceed passes the plain-text conversion of the body here, and it goes to FindInRtf. A
        /// null result is logged and becomes -1, which Proceed turns into insertion at the end.
        /// </summary>
        private int FindReplyTextPosition(string strBody)
        {
            CServiceDisclaimerPositionFinder service = m_context.Services.GetService<CServiceDisclaimerPositionFinder>();

            TextProcessors.CDisclaimerPositionFinderResult result = service.FindInRtf(m_context.AgentLogFile, strBody);
            if (result == null)
            {
                m_context.AgentLogFile.LogInfoMessage("Failed to find RTF disclaimer position.");
                return -1;
            }
            else
            {
                string strDescription = result.Description.Replace('\n', ' ');
                m_context.AgentLogFile.LogInfoMessage(string.Format("RTF disclaimer position found: {0}, '{1}'",
                    result.Position, strDescription), EnumC2LogFileLevel.low);
                return result.Position;
            }
        }

        /// <summary>
        /// Both arguments are the plain-text conversions. With no finder service this returns
        /// false, so the disclaimer is inserted.
        /// </summary>
        private bool CheckIfDisclaimerExists(string strBody, string strDisclaimer)
        {
            CServiceDisclaimerFinder service = GetDisclaimerFinderService();
            if (service == null)
            {
                return false;
            }

            return service.FindRtf(strDisclaimer, strBody);
        }

        /// <summary>
        /// Overwrites the given processor's content. Null or empty RTF returns an empty string
        /// without touching the processor. A conversion failure is logged and also yields an empty
        /// string.
        /// </summary>
        private string ConvertRtfToText(CRtfProcessor processor, string rtf)
        {
            string result = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(rtf))
                {
                    return result;
                }

                processor.PutRTF(rtf);
                result = processor.GetText();
            }
            catch (Exception ex)
            {
                m_context.AgentLogFile.LogException(ex, "Failed to convert RTF pure text representation.");
            }

            return result;
        }
    }
}
