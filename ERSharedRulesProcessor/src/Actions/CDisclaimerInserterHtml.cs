/*
 * Inserts HTML disclaimers into a message body and writes the body back only when the text has
 * changed. Proceed reads the body and, if a left or right template is visible, builds a table
 * layout; the table path first runs the top/bottom step and then wraps the body in a table. Edits
 * go either to the string m_strHtmlCurrent or to a lazily loaded DOM, m_document. Whenever the DOM
 * exists it is the authoritative copy, and dropping it forces a reload from the string. Under
 * Exchange, images generated by the templates are collected and added as attachments.
 */
using System;
using System.Text;


using C2Common.LogFile;
using Common;
using ER.Shared.Settings.Actions;

using ER.Shared.RulesProcessor.Parser;
using ER.Shared.RulesProcessor.Text;
using ER.Shared.RulesProcessor.Services;
using ER.Shared.RulesProcessor.Support;
using ER.Shared.Html;
using ER.Shared.HtmlDom;
using ER.Shared.RulesProcessor.Html;
using ER.Shared.RulesProcessor.Utils;

using ER.Shared.RulesProcessor.TextProcessors;

using AD;

namespace ER.Shared.RulesProcessor.Actions
{
	public class CDisclaimerInserterHtml  : CDisclaimerInserter
	{
		/// <summary>
		/// Only created when running under Exchange; while it is null, templates get no image
		/// container and no images are attached.
		/// </summary>
		private ER.Shared.RulesProcessor.Parser.CContentImagesContainer m_contentImages;
		/// <summary>
		/// Null until GetDomDocument first runs; it is reset to null after string-level edits so
		/// that a later load sees them.
		/// </summary>
		private CHtmlDocumentEx m_document;
		/// <summary>
		/// Kept unchanged for the whole run; existence checks and the final "was anything changed"
		/// test compare against it, not against m_strHtmlCurrent.
		/// </summary>
		private string m_strHtmlOriginal = "";
		private string m_strHtmlCurrent = "";

		public CDisclaimerInserterHtml(IRulesProcessorContext context, CRuleActionInsertDisclaimer action, IMessage message)
			: base(context, action, message)
		{
			if (context.RunningUnderExchange)
			{
				this.m_contentImages = new ER.Shared.RulesProcessor.Parser.CContentImagesContainer();
			}
		}

		public override void Proceed()
		{
			// read message body
			this.m_strHtmlOriginal = CMessageBody.MessageBodyRead(this.m_message);
			this.m_strHtmlCurrent = this.m_strHtmlOriginal;

			// Any visible side template selects the table layout, which also inserts top and
			// bottom disclaimers.
			bool bDisclaimerWithTable = this.m_action.HtmlTemplates.Right.Visible || this.m_action.HtmlTemplates.Left.Visible;

			if (bDisclaimerWithTable)
			{
				AddDisclaimersWithTable();
			}
			else
			{
				// top and bottom only

                UserAdData senderAdData = this.m_context.Cache.GetUser(this.m_message.Sender.Address, this.m_context.AgentLogFile);

				AddTopAndBottomDisclaimers(senderAdData);
			}

			// write message body back
			string strHtmlNew = "";

			// A DOM, if one was loaded, already holds every edit, because the string fallbacks
			// reset it to null.
			if (this.m_document != null)
			{
				strHtmlNew = this.m_document.ToString();
			}
			else
			{
				strHtmlNew = this.m_strHtmlCurrent;
			}

			// An empty result, or one equal to the original body, leaves the message untouched.
			if (!String.IsNullOrEmpty(strHtmlNew) && (strHtmlNew != this.m_strHtmlOriginal))
			{
				CMessageBody.MessageBodyWrite(this.m_message, strHtmlNew);

				this.m_context.AgentLogFile.LogInfoMessage("Disclaimers inserted into the message.");
			}
			else
			{
				this.m_context.AgentLogFile.LogInfoMessage("No disclaimers generated. Message was not modified.");
			}

			// add generated content images
			if (this.m_contentImages != null)
			{
				// Images are added whenever the container exists, whether or not the body was
				// rewritten.
				this.m_message.Attachments.Add(this.m_contentImages.GetAllItems());
			}
		}

		/// <summary>
		/// Builds the top and bottom snippets from their templates, optionally removes copies
		/// already in the body, and inserts them. The bottom is inserted before the top. A
		/// reply-position insert uses a character offset into m_strHtmlCurrent, so it must happen
		/// while the body is still a plain string with no DOM loaded. The top step then loads the
		/// DOM from that updated string.
		/// </summary>
		private void AddTopAndBottomDisclaimers(UserAdData senderAdData)
		{
			this.m_context.AgentLogFile.LogInfoMessage("Loading top and bottom disclaimers.", EnumC2LogFileLevel.ll_Debug);

			// load top and bottom html disclaimers
			string strTopHtml = "";
			string strBottomHtml = "";

			// One loader serves both templates, so AddDemoMarker is set again before each Load.
			CDisclaimerTextHtml disclaimerText = new CDisclaimerTextHtml(this.m_context.HexHtmlEntities, this.m_context.AgentLogFile);
			disclaimerText.DemoMarker = this.m_context.DemoMarkers.HtmlMarker;

			if (m_action.HtmlTemplates.Top.Visible)
			{
				this.m_context.AgentLogFile.LogInfoMessage("Loading top html disclaimer template", EnumC2LogFileLevel.ll_Debug);

				disclaimerText.AddDemoMarker = false;
				ER.Shared.RulesProcessor.Parser.CContentImagesContainer topContentImages = new ER.Shared.RulesProcessor.Parser.CContentImagesContainer();

				disclaimerText.Load(m_action.HtmlTemplates.Top.TemplateText, m_action.HtmlTemplates.Top.TemplateFilePath, senderAdData, this.m_message, (this.m_context.RunningUnderExchange ? topContentImages : null), this.m_context.Services);
				// Existence is checked against the original body, so a disclaimer removed earlier
				// in this run still counts as present.
				if (CheckIfDisclaimerExists(this.m_strHtmlOriginal, disclaimerText.Value))
				{
					this.m_context.AgentLogFile.LogInfoMessage("Top HTML disclaimer already exists in the message body.", EnumC2LogFileLevel.ll_Info);

					// Removal and insertion are independent options: with removal on and
					// DoNotInsertIfAlreadyExists off, the old copy is replaced by a fresh one.
					if (m_action.Options.Top.RemoveExistingDisclaimer)
					{
						this.m_context.AgentLogFile.LogInfoMessage("Removing old top HTML disclaimer.", EnumC2LogFileLevel.ll_Info);

						CHtmlProcessor htmlProcessor = new CHtmlProcessor();
						htmlProcessor.PutHtml(this.m_strHtmlCurrent);

						htmlProcessor.RemoveContent(disclaimerText.Value);

						this.m_strHtmlCurrent = htmlProcessor.GetHtml();
					}

					// Images are collected only for a disclaimer that will really be inserted.
					if (!m_action.Options.Top.DoNotInsertIfAlreadyExists)
					{
						strTopHtml = disclaimerText.Value;

						if (this.m_contentImages != null)
						{
							this.m_contentImages.AddItems(topContentImages.GetAllItems());
						}
					}
				}
				else
				{
					strTopHtml = disclaimerText.Value;

					if (this.m_contentImages != null)
					{
						this.m_contentImages.AddItems(topContentImages.GetAllItems());
					}
				}
			}

			// This block also runs with no visible bottom template when demo markers are on; the
			// template text is then empty, so the loaded value can be just the marker.
			if (m_action.HtmlTemplates.Bottom.Visible || (this.m_context.DemoMarkers.AddMarkers && !this.IgnoreMarkers))
			{
				disclaimerText.AddDemoMarker = (this.m_context.DemoMarkers.AddMarkers && !this.IgnoreMarkers);

				string strHtmlTemplate = "";
				if (this.m_action.HtmlTemplates.Bottom.Visible)
				{
					strHtmlTemplate = this.m_action.HtmlTemplates.Bottom.TemplateText;
				}

				this.m_context.AgentLogFile.LogInfoMessage("Loading bottom html disclaimer template", EnumC2LogFileLevel.ll_Debug);

				ER.Shared.RulesProcessor.Parser.CContentImagesContainer bottomContentImages = new ER.Shared.RulesProcessor.Parser.CContentImagesContainer();

				// The bottom template is passed its file path even when its text was left empty.
				disclaimerText.Load(strHtmlTemplate, m_action.HtmlTemplates.Bottom.TemplateFilePath, senderAdData, this.m_message, (this.m_context.RunningUnderExchange ? bottomContentImages : null), this.m_context.Services);
				if (CheckIfDisclaimerExists(this.m_strHtmlOriginal, disclaimerText.Value))
				{
					this.m_context.AgentLogFile.LogInfoMessage("Bottom HTML disclaimer already exists in the message body.", EnumC2LogFileLevel.ll_Info);

					if (m_action.Options.Bottom.RemoveExistingDisclaimer)
					{
						this.m_context.AgentLogFile.LogInfoMessage("Removing old bottom HTML disclaimer.", EnumC2LogFileLevel.ll_Info);

						CHtmlProcessor htmlProcessor = new CHtmlProcessor();

						htmlProcessor.PutHtml(this.m_strHtmlCurrent);
						htmlProcessor.RemoveContent(disclaimerText.Value);

						this.m_strHtmlCurrent = htmlProcessor.GetHtml();
					}

					if (!m_action.Options.Bottom.DoNotInsertIfAlreadyExists)
					{
						strBottomHtml = disclaimerText.Value;

						if (this.m_contentImages != null)
						{
							this.m_contentImages.AddItems(bottomContentImages.GetAllItems());
						}
					}
				}
				else
				{
					strBottomHtml = disclaimerText.Value;

					if (this.m_contentImages != null)
					{
						this.m_contentImages.AddItems(bottomContentImages.GetAllItems());
					}
				}
			}

			// insert disclaimers into HTML document
			if (String.IsNullOrEmpty(strTopHtml) && String.IsNullOrEmpty(strBottomHtml))
			{
				this.m_context.AgentLogFile.LogInfoMessage("Both top and bottom disclaimers are empty. Message was not modified.");
			}
			else
			{
				// Bottom first; see the method comment for why the order matters.
				if (strBottomHtml.Length > 0)
				{
					this.m_context.AgentLogFile.LogInfoMessage(String.Format("Bottom disclaimer location: {0}", this.m_action.Options.Bottom.InsertOptions.ToString()));

					// check position where bottom disclaimer should be inserted
					int dPos = -1;
					// Only the after-reply option searches for a position; every other option, or
					// a failed search (-1), falls through to the end-tag insert.
					if (this.m_action.Options.Bottom.InsertOptions == CDisclaimerOptionsBottom.EnumInsertOption.ioAfterReplayText)
					{
						dPos = FindReplyTextPosition(this.m_strHtmlCurrent);
						if (dPos >= 0)
						{
							this.m_context.AgentLogFile.LogInfoMessage("Bottom disclaimer will be inserted directly after response text.", EnumC2LogFileLevel.ll_Debug);
						}
					}

					this.m_context.AgentLogFile.LogInfoMessage(String.Format("Bottom disclaimer insert position: {0}/{1}", dPos, this.m_strHtmlCurrent.Length), EnumC2LogFileLevel.ll_Debug);

					// Direct insertion at the found offset, for example at 120 in a 500-character
					// body, splits the string there without parsing it.
					if (dPos >= 0)
					{
						StringBuilder sbMessageText = new StringBuilder(this.m_strHtmlCurrent);
						sbMessageText.Insert(dPos, strBottomHtml);

						this.m_strHtmlCurrent = sbMessageText.ToString();
					}
					else
					{
						// load html message
						CHtmlDocumentEx doc = GetDomDocument();

						CHtmlFragmentTagEx messageEndTag = doc.MessageEndTag;
						this.m_context.AgentLogFile.LogInfoMessage("Inserting disclaimer before end tag.", EnumC2LogFileLevel.ll_Debug);

						// With several disclaimers, a line break separates this one from the body
						// above it.
						if (this.m_action.Options.IsMultiDisclaimer)
						{
							strBottomHtml = "<BR>" + strBottomHtml;
						}

						// Without an end tag the snippet is appended to the string and the DOM is
						// dropped, so Proceed and later steps use the string.
						if (messageEndTag != null)
						{
							doc.InsertBefore(messageEndTag, new CHtmlFragmentText(strBottomHtml, 0, 0));
						}
						else
						{
							this.m_context.AgentLogFile.LogInfoMessage("Failed to find html document end tag. Inserting disclaimer at very end.");

							StringBuilder sbMessageText = new StringBuilder(this.m_strHtmlCurrent);
							sbMessageText.Append("<BR>" + strBottomHtml);
							this.m_strHtmlCurrent = sbMessageText.ToString();
							this.m_document = null;
						}
					}
				}

				// The DOM is loaded here unless the bottom step already loaded it.
				if (strTopHtml.Length > 0)
				{
					// load html message
					CHtmlDocumentEx doc = GetDomDocument();

					CHtmlFragmentTagEx messageStartTag = doc.MessageStartTag;

					// The break goes after the top disclaimer so the message text starts on its
					// own line.
					if (this.m_action.Options.IsMultiDisclaimer)
					{
						strTopHtml = strTopHtml + "<BR>";
					}

					if (messageStartTag != null)
					{
						doc.InsertAfter(messageStartTag, new CHtmlFragmentText(strTopHtml, 0, 0));
					}
					else
					{
						this.m_context.AgentLogFile.LogErrorMessage("Failed to find html document start tag. Inserting disclaimer at very begining.");

						// The DOM may already hold the bottom disclaimer, so its text is the one edited.
						StringBuilder sbMessageText = new StringBuilder(doc.ToString());
						sbMessageText.Insert(0, strTopHtml + "<BR>");
						this.m_strHtmlCurrent = sbMessageText.ToString();
						this.m_document = null;
					}
				}
			}
		}

		/// <summary>
		/// Runs the top/bottom step first, then wraps the body in a one-row table: an optional left
		/// cell, a middle cell holding the original content, and an optional right cell. The DOM is
		/// loaded from the string after the top/bottom step, so any string-level edits from that
		/// step are included.
		/// </summary>
		private void AddDisclaimersWithTable()
		{
            UserAdData senderAdData = this.m_context.Cache.GetUser(this.m_message.Sender.Address, this.m_context.AgentLogFile);

			AddTopAndBottomDisclaimers(senderAdData);

			this.m_context.AgentLogFile.LogInfoMessage("Loading left and right disclaimers.", EnumC2LogFileLevel.ll_Debug);

			// load left and right html disclaimers
			string strLeftHtml = "";
			string strRightHtml = "";

			// Left and right templates never carry the demo marker.
			CDisclaimerTextHtml disclaimerText = new CDisclaimerTextHtml(this.m_context.HexHtmlEntities, this.m_context.AgentLogFile);
			// do not add markers
			disclaimerText.AddDemoMarker = false;

			if (m_action.HtmlTemplates.Left.Visible)
			{
				this.m_context.AgentLogFile.LogInfoMessage("Loading left html disclaimer template", EnumC2LogFileLevel.ll_Debug);

				ER.Shared.RulesProcessor.Parser.CContentImagesContainer leftContentImages = new ER.Shared.RulesProcessor.Parser.CContentImagesContainer();

				disclaimerText.Load(m_action.HtmlTemplates.Left.TemplateText, m_action.HtmlTemplates.Left.TemplateFilePath, senderAdData, this.m_message, (this.m_context.RunningUnderExchange ? leftContentImages : null), this.m_context.Services);
				// Unlike top and bottom, an existing side disclaimer is never removed; it only
				// blocks insertion when DoNotInsertIfAlreadyExists is set.
				if (m_action.Options.Left.DoNotInsertIfAlreadyExists && CheckIfDisclaimerExists(this.m_strHtmlOriginal, disclaimerText.Value))
				{
					this.m_context.AgentLogFile.LogInfoMessage("Left html disclaimer already exists in the message body.", EnumC2LogFileLevel.ll_Info);
				}
				else
				{
					strLeftHtml = disclaimerText.Value;

					if (this.m_contentImages != null)
					{
						this.m_contentImages.AddItems(leftContentImages.GetAllItems());
					}
				}
			}

			if (m_action.HtmlTemplates.Right.Visible)
			{
				this.m_context.AgentLogFile.LogInfoMessage("Loading right html disclaimer template", EnumC2LogFileLevel.ll_Debug);

				ER.Shared.RulesProcessor.Parser.CContentImagesContainer rightContentImages = new ER.Shared.RulesProcessor.Parser.CContentImagesContainer();

				disclaimerText.Load(m_action.HtmlTemplates.Right.TemplateText, m_action.HtmlTemplates.Right.TemplateFilePath, senderAdData, this.m_message, (this.m_context.RunningUnderExchange ? rightContentImages : null), this.m_context.Services);
				if (m_action.Options.Right.DoNotInsertIfAlreadyExists && CheckIfDisclaimerExists(this.m_strHtmlOriginal, disclaimerText.Value))
				{
					this.m_context.AgentLogFile.LogInfoMessage("Right html disclaimer already exists in the message body.", EnumC2LogFileLevel.ll_Info);
				}
				else
				{
					strRightHtml = disclaimerText.Value;

					if (this.m_contentImages != null)
					{
						this.m_contentImages.AddItems(rightContentImages.GetAllItems());
					}
				}
			}

			// insert left and right disclaimers into html
			if (String.IsNullOrEmpty(strLeftHtml) && String.IsNullOrEmpty(strRightHtml))
			{
				this.m_context.AgentLogFile.LogInfoMessage("Both left and right disclaimers are empty");
			}
			else
			{
				// Both the start and end tags are needed to place the table; if either is missing,
				// nothing is inserted. Images already collected are still attached by Proceed.
				CHtmlDocumentEx document = GetDomDocument();

				if (document.MessageStartTag == null)
				{
					this.m_context.AgentLogFile.LogInfoMessage("Failed to find html document start tag.");
					return;
				}

				if (document.MessageEndTag == null)
				{
					this.m_context.AgentLogFile.LogInfoMessage("Failed to find html document end tag.");
					return;
				}

				// create table
				ITextFragment frag = document.InsertAfter(document.MessageStartTag, new CTextFragmentCommon("<table><tr>"));

				if (strLeftHtml.Length > 0)
				{
					frag = document.InsertAfter(frag, new CTextFragmentCommon("<td>"));
					frag = document.InsertAfter(frag, new CTextFragmentCommon(strLeftHtml));
					frag = document.InsertAfter(frag, new CTextFragmentCommon("</td>"));
				}

				frag = document.InsertAfter(frag, new CTextFragmentCommon("<td>"));
				// The middle cell closes just before the end tag; frag now points at that closing
				// tag, so the right cell and the table end follow it.
				frag = document.InsertBefore(document.MessageEndTag, new CTextFragmentCommon("</td>"));

				if (strRightHtml.Length > 0)
				{
					frag = document.InsertAfter(frag, new CTextFragmentCommon("<td>"));
					frag = document.InsertAfter(frag, new CTextFragmentCommon(strRightHtml));
					frag = document.InsertAfter(frag, new CTextFragmentCommon("</td>"));
				}

				frag = document.InsertAfter(frag, new CTextFragmentCommon("</tr></table>"));
			}
		}

		/// <summary>
		/// Returns the offset in strBody where the bottom disclaimer should go, or -1 when the
		/// finder gives no result.
		/// </summary>
		private int FindReplyTextPosition(string strBody)
		{
			CServiceDisclaimerPositionFinder serviceReplyTextPositionFinder = this.m_context.Services.GetService<CServiceDisclaimerPositionFinder>();
			CDisclaimerPositionFinderResult result = serviceReplyTextPositionFinder.FindInHtml(this.m_context.AgentLogFile, strBody);
			if (result == null)
			{
				this.m_context.AgentLogFile.LogInfoMessage("Failed to find HTML disclaimer position.");
				return -1;
			}

			// Newlines are flattened so the description stays on one log line.
			string strDescription = result.Description.Replace('\n', ' ');
			this.m_context.AgentLogFile.LogInfoMessage(String.Format("HTML disclaimer position found: {0}, '{1}'", result.Position, strDescription), EnumC2LogFileLevel.ll_Info);

			return result.Position;
		}

		/// <summary>
		/// Asks the shared finder service whether the disclaimer HTML already appears in the body.
		/// </summary>
		private bool CheckIfDisclaimerExists(string strBody, string strDisclaimer)
		{
			ER.Shared.RulesProcessor.Support.CServiceDisclaimerFinder serviceDisclaimerFinder = GetDisclaimerFinderService();
			if (serviceDisclaimerFinder == null)
			{
				return false;
			}

			return serviceDisclaimerFinder.FindHtml(strDisclaimer, strBody);
		}

		/// <summary>
		/// Parses the current string only on first use; later callers get the same DOM until a
		/// fallback resets it.
		/// </summary>
		private CHtmlDocumentEx GetDomDocument()
		{
			if (m_document == null)
			{
				m_document = new CHtmlDocumentEx();
				m_document.Load(this.m_strHtmlCurrent);
			}

			return m_document;
		}
	}
}
