using System.Collections.Generic;
using System.IO;
using System.Linq;
using AD;
using ER.Shared.Placeholders;
using ER.Shared.RulesProcessor;
using ER.Shared.RulesProcessor.Actions;
using ER.Shared.RulesProcessor.Parser;
using ER.Shared.Settings;
using ER.Shared.Settings.Actions;
using Xunit;

namespace Tests.RulesProcessor
{
	public class CInserterTestsBase
	{
		protected CTestContext m_context = new CTestContext();
		protected CTestMessage m_message = new CTestMessage("a@x.com");
		protected CRuleActionInsertDisclaimer m_action = new CRuleActionInsertDisclaimer();

		public CInserterTestsBase()
		{
			m_context.m_cache.Add("sender@x.com", new KeyValuePair<string, IADValue>("givenName", new ADValueString("John")));
		}

		/// <summary>
		/// Marks the template visible along with setting its text; the hidden Top in the HTML
		/// fixture shows that invisible templates are not inserted.
		/// </summary>
		protected static void Set(CDisclaimerTemplateDesc template, string strText)
		{
			template.Visible = true;
			template.TemplateText = strText;
		}
	}

	public class CDisclaimerInserterHtmlTests : CInserterTestsBase
	{
		private const string BODY = "<html><body><p>Hello</p></body></html>";

		public CDisclaimerInserterHtmlTests()
		{
			Set(m_action.HtmlTemplates.Top, "<html><body>Top text</body></html>");
			Set(m_action.HtmlTemplates.Bottom, "<html><body>Regards, " + CTemplates.Span(new CPlaceholderSenderProperty("First Name")) + "</body></html>");
			// Top stays hidden unless a test turns it back on, so most expectations hold only the
			// bottom.
			m_action.HtmlTemplates.Top.Visible = false;
		}

		private string Proceed(string strBody)
		{
			m_message.m_strBody = strBody;
			new CDisclaimerInserterHtml(m_context, m_action, m_message).Proceed();
			return m_message.m_strBody;
		}

		[Fact]
		public void InsertsTopAndBottomInsideTheBody()
		{
			m_action.HtmlTemplates.Top.Visible = true;
			// Top goes right after the opening body tag and bottom right before the closing one,
			// each followed by a br.
			Assert.Equal("<html><body>Top text<br><p>Hello</p>Regards, John<br></body></html>", Proceed(BODY));
		}

		[Fact]
		public void LeftAndRightMakeATableAroundTheBody()
		{
			Set(m_action.HtmlTemplates.Left, "L");
			Set(m_action.HtmlTemplates.Right, "R");
			// Left and right wrap the body and the bottom in a three-cell table inside the body.
			Assert.Equal("<html><body><table><tr><td>L<br></td><td><p>Hello</p>Regards, John<br></td><td>R<br></td></tr></table></body></html>", Proceed(BODY));
		}

		[Fact]
		public void ExistingDisclaimerIsSkippedOrRemoved()
		{
			string strBody = "<html><body>Regards,   <b>John</b><br><p>Hello</p></body></html>";
			m_action.Options.Bottom.DoNotInsertIfAlreadyExists = true;
			// The copy in the body differs in spacing and markup from the rendered bottom, yet
			// counts as already present, so the body is never written.
			Assert.Equal(strBody, Proceed(strBody));
			Assert.Equal(0, m_message.m_iBodyWrites);

			m_action.Options.Bottom.DoNotInsertIfAlreadyExists = false;
			m_action.Options.Bottom.RemoveExistingDisclaimer = true;
			// The old copy is taken out of the start of the body and the new one inserted at the
			// bottom.
			Assert.Equal("<html><body><p>Hello</p>Regards, John<br></body></html>", Proceed("<html><body>Regards, John<br><p>Hello</p></body></html>"));
		}

		[Fact]
		public void BottomGoesAfterTheReplyText()
		{
			m_action.Options.Bottom.InsertOptions = CDisclaimerOptionsBottom.EnumInsertOption.ioAfterReplayText;
			Assert.Equal("<html><body><p>Thanks</p>Regards, John<br><div id=\"divRplyFwdMsg\">From: x</div></body></html>",
				Proceed("<html><body><p>Thanks</p><div id=\"divRplyFwdMsg\">From: x</div></body></html>"));
			// Without a reply header the bottom falls back to the end of the body.
			Assert.Equal("<html><body><p>New</p>Regards, John<br></body></html>", Proceed("<html><body><p>New</p></body></html>"));
		}

		/// <summary>
		/// Outlook desktop, Thunderbird and Outlook on the web: the signature goes where "@" stands.
		/// </summary>
		[Fact]
		public void BottomGoesBeforeTheCommonReplyHeaders()
		{
			m_action.Options.Bottom.InsertOptions = CDisclaimerOptionsBottom.EnumInsertOption.ioAfterReplayText;
			string[] bodies = {
				"<p class=MsoNormal>Thanks.</p>@<div style=\"border:none;border-top:solid #E1E1E1 1.0pt;padding:3.0pt 0cm 0cm 0cm\"><p class=MsoNormal><b>From:</b> Ann<br><b>Sent:</b> Monday<br><b>Subject:</b> Plan</p></div><p class=MsoNormal>Does the plan work?</p>",
				"<p>Thanks.</p>@<div class=\"moz-cite-prefix\">On 07.01.2030 09:12, Ann wrote:<br></div><blockquote type=\"cite\">Plan?</blockquote>",
				"<div>Thanks.</div>@<hr style=\"display:inline-block;width:98%\" tabindex=\"-1\"><div id=\"divRplyFwdMsg\"><b>From:</b> Ann<br><b>Sent:</b> Monday</div><div>Plan?</div>" };
			// Each string serves as input with @ removed and as expected output with @ replaced by
			// the rendered bottom.
			foreach (string strBody in bodies)
			{
				Assert.Equal("<html><body>" + strBody.Replace("@", "Regards, John<br>") + "</body></html>",
					Proceed("<html><body>" + strBody.Replace("@", "") + "</body></html>"));
			}
		}

		[Fact]
		public void LineBreaksForMultiDisclaimersAndBodiesWithoutTags()
		{
			m_action.HtmlTemplates.Top.Visible = true;
			m_action.Options.IsMultiDisclaimer = true;
			// In multi-disclaimer mode an uppercase BR separates top and bottom from the original
			// body.
			Assert.Equal("<html><body>Top text<br><BR><p>Hello</p><BR>Regards, John<br></body></html>", Proceed(BODY));

			m_action.Options.IsMultiDisclaimer = false;
			// A body with no body tags gets the same BR separators. With only the closing tag
			// present, the bottom goes before it and only the top gets one.
			Assert.Equal("Top text<br><BR><p>Hello</p><BR>Regards, John<br>", Proceed("<p>Hello</p>"));
			Assert.Equal("Top text<br><BR><p>Hello</p>Regards, John<br></body>", Proceed("<p>Hello</p></body>"));
		}

		[Fact]
		public void AttachesPicturesAndAddsTheMarkerUnderExchange()
		{
			m_context.RunningUnderExchange = true;
			m_context.m_markers.AddMarkers = true;
			m_action.HtmlTemplates.Bottom.Visible = false;
			Set(m_action.HtmlTemplates.Top, "<img src=\"logo.png\">");
			m_action.HtmlTemplates.Top.TemplateFilePath = "/templates/top.htm";

			// Under Exchange the relative image is attached and referenced by cid, and the demo
			// marker goes before the closing body tag.
			Assert.Equal("<html><body><img src=\"cid:logo.png\"><br><p>Hello</p><i>demo</i></body></html>", Proceed(BODY));
			// The attachment path is resolved against the folder of TemplateFilePath.
			Assert.Equal(Path.GetFullPath("/templates/logo.png"), m_message.m_images.Single().FilePath);
		}
	}

	public class CDisclaimerInserterPureTextTests : CInserterTestsBase
	{
		public CDisclaimerInserterPureTextTests()
		{
			m_action.TextTemplates.Top.Visible = true;
			// Plain-text templates are set through ParserReadyTemplateText, so placeholders are
			// written as CParserPureText tokens.
			m_action.TextTemplates.Top.ParserReadyTemplateText = "TOP\n";
			m_action.TextTemplates.Bottom.Visible = true;
			m_action.TextTemplates.Bottom.ParserReadyTemplateText = "\n-- \n" + CParserPureText.MakeToken(new CPlaceholderSenderProperty("First Name"));
		}

		private string Proceed(string strBody)
		{
			m_message.m_strBody = strBody;
			new CDisclaimerInserterPureText(m_context, m_action, m_message).Proceed();
			return m_message.m_strBody;
		}

		[Fact]
		public void InsertsTopAndBottom()
		{
			Assert.Equal("TOP\nHello\n-- \nJohn", Proceed("Hello"));
		}

		[Fact]
		public void BottomGoesAfterTheReplyText()
		{
			m_action.TextTemplates.Top.Visible = false;
			m_action.Options.Bottom.InsertOptions = CDisclaimerOptionsBottom.EnumInsertOption.DirectlyAfterReplyText;
			// The bottom lands right before the reply header line, after the reply's newline, with
			// no line break of its own before the header.
			Assert.Equal("Thanks\n\n-- \nJohn-----Original Message-----\nold", Proceed("Thanks\n-----Original Message-----\nold"));
			string strOutlookQuote = "________________________________\nFrom: Ann\nSent: Monday\n\nCould we meet?";
			// An Outlook underscore rule followed by From and Sent lines also counts as a reply
			// header.
			Assert.Equal("Fine by me.\n\n\n-- \nJohn" + strOutlookQuote, Proceed("Fine by me.\n\n" + strOutlookQuote));
		}

		[Fact]
		public void ExistingCopiesAreRemovedEvenRewrapped()
		{
			m_action.Options.Top.RemoveExistingDisclaimer = true;
			m_action.Options.Top.DoNotInsertIfAlreadyExists = true;
			m_action.TextTemplates.Bottom.Visible = false;
			// The existing top with CRLF still matches the LF template. It is removed with one
			// body write, and with both flags set no new top is added.
			Assert.Equal("Hello", Proceed("TOP\r\nHello"));
			Assert.Equal(1, m_message.m_iBodyWrites);
		}

		[Fact]
		public void NothingDefinedLeavesTheBody()
		{
			m_action.TextTemplates.Top.Visible = false;
			m_action.TextTemplates.Bottom.Visible = false;
			Assert.Equal("Hello", Proceed("Hello"));
			// With no visible template the body is not written at all.
			Assert.Equal(0, m_message.m_iBodyWrites);

			m_context.m_markers.AddMarkers = true;
			// Turning markers on appends [demo] even though no template is visible.
			Assert.Equal("Hello[demo]", Proceed("Hello"));
		}
	}

	public class CDisclaimerInserterRtfTests : CInserterTestsBase
	{
		public CDisclaimerInserterRtfTests()
		{
			Set(m_action.RtfTemplates.Top, CTemplates.Rtf("TOP"));
			Set(m_action.RtfTemplates.Bottom, CTemplates.Rtf("Regards, ", new CPlaceholderSenderProperty("First Name")));
		}

		private string Proceed(string strBodyText)
		{
			m_message.m_strBody = CTemplates.Rtf(strBodyText);
			new CDisclaimerInserterRtf(m_context, m_action, m_message).Proceed();
			// Bodies are built from and read back as plain text through CTemplates, so
			// expectations compare text rather than RTF.
			return CTemplates.Text(m_message.m_strBody);
		}

		[Fact]
		public void InsertsTopAndBottom()
		{
			// Without multi-disclaimer mode, top and bottom join the body text directly; with it,
			// a paragraph break separates each.
			Assert.Equal("TOPHello\nRegards, John", Proceed("Hello\n"));
			m_action.Options.IsMultiDisclaimer = true;
			Assert.Equal("TOP\nHello\n\nRegards, John", Proceed("Hello\n"));
		}

		[Fact]
		public void ExistingDisclaimerIsSkipped()
		{
			m_action.RtfTemplates.Top.Visible = false;
			m_action.Options.Bottom.DoNotInsertIfAlreadyExists = true;
			// An existing copy split over paragraphs still counts, so the body is never written.
			Assert.Equal("Hello\nRegards,\nJohn", Proceed("Hello\nRegards,\nJohn"));
			Assert.Equal(0, m_message.m_iBodyWrites);
		}

		[Fact]
		public void BottomGoesAfterTheReplyText()
		{
			m_action.RtfTemplates.Top.Visible = false;
			m_action.Options.Bottom.InsertOptions = CDisclaimerOptionsBottom.EnumInsertOption.ioAfterReplayText;
			// A quoted line starting with a greater-than sign marks the start of the reply.
			Assert.Equal("Thanks\nRegards, John> old", Proceed("Thanks\n> old"));
		}

		[Fact]
		public void AttachmentFileNameFieldsTakeTheProcessedAttachments()
		{
			m_action.RtfTemplates.Top.Visible = false;
			Set(m_action.RtfTemplates.Bottom, CTemplates.Rtf("Attached: ", new CPlaceholderMessageAttachmentFilename(),
				new CPlaceholderRtOpenTag(), " and ", new CPlaceholderMessageAttachmentFilename(), new CPlaceholderRtCloseTag()));
			m_message.m_attachments.Add(new CTestAttachment("report.pdf", "/files/report.pdf"));
			// With one processed attachment, the first field takes its name and the optional range
			// holding a second filename field is dropped.
			Assert.Equal("Hello\nAttached: report.pdf", Proceed("Hello\n"));
		}

		[Fact]
		public void UnknownSenderStillGetsTheDemoMarker()
		{
			m_context.m_cache.Clear();
			m_context.m_markers.AddMarkers = true;
			// With the sender gone from the cache the field stays as {First Name}, yet the marker
			// is still added.
			Assert.Equal("TOPHello\nRegards, {First Name}[demo]", Proceed("Hello\n"));
		}

		[Fact]
		public void BottomGoesAfterTheReplyTextHoldingAPicture()
		{
			m_action.RtfTemplates.Top.Visible = false;
			Set(m_action.RtfTemplates.Bottom, CTemplates.Rtf("Best regards,\n"));
			m_action.Options.Bottom.InsertOptions = CDisclaimerOptionsBottom.EnumInsertOption.ioAfterReplayText;
			string strPng;
			using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(1, 1))
			using (MemoryStream png = new MemoryStream())
			{
				bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
				// Builds a real 1x1 PNG and writes it as hex for an embedded pict group.
				strPng = string.Concat(png.ToArray().Select(b => b.ToString("x2")));
			}
			m_message.m_strBody = @"{\rtf1 Fine {\pict\pngblip " + strPng + @"} by me.\par\par -----Original Message-----\par From: Ann\par Plan?\par}";

			new CDisclaimerInserterRtf(m_context, m_action, m_message).Proceed();

			// The picture reads as U+FFFC in the text, and the bottom lands after the blank
			// paragraph, before the Original Message header.
			Assert.Equal("Fine \uFFFC by me.\n\nBest regards,\n-----Original Message-----\nFrom: Ann\nPlan?\n", CTemplates.Text(m_message.m_strBody));
		}
	}

	public class CTXControlRtfConverterTests
	{
		[Fact]
		public void ConvertsRtfToHtml()
		{
			// GetHtml is expected to escape the ampersand and angle brackets in the RTF text, and
			// GetRTF to return the loaded content.
			using (CTXControlRtfConverter converter = new CTXControlRtfConverter())
			{
				converter.PutRTF(CTemplates.Rtf("Hello & <world>\nBye"));
				string strHtml = converter.GetHtml();
				Assert.Contains("Hello &amp; &lt;world&gt;", strHtml);
				Assert.Contains("Bye", strHtml);
				Assert.Contains("Bye", converter.GetRTF());

				converter.PutText("plain");
				// PutText loads plain text into the same converter for conversion.
				Assert.Contains("plain", converter.GetHtml());
			}
		}
	}
}
