/*
 * Exercises the plain-text, HTML and RTF disclaimer builders. Each fills a template from the
 * sender's cached directory data and the message, then optionally appends a demo marker. The
 * constructor caches a sender whose givenName is John and gives the message a subject with an
 * ampersand and a non-ASCII letter to test entity encoding.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AD;
using Common;
using ER.Shared.Placeholders;
using ER.Shared.RulesProcessor.Actions;
using ER.Shared.RulesProcessor.Parser;
using Xunit;

namespace Tests.RulesProcessor
{
	public class CDisclaimerTextTests
	{
		private CTestContext m_context = new CTestContext();
		private CTestMessage m_message = new CTestMessage("a@x.com");
		private UserAdData m_sender;

		public CDisclaimerTextTests()
		{
			m_sender = m_context.m_cache.Add("sender@x.com", new KeyValuePair<string, IADValue>("givenName", new ADValueString("John")));
			m_message.Subject = "Q&A é";
		}

		[Fact]
		public void PureTextReplacesTokensAndAddsTheMarker()
		{
			CDisclaimerTextPureText text = new CDisclaimerTextPureText(m_context.m_log);
			text.DemoMarker = "[demo]";
			string strTemplate = "Regards, " + CParserPureText.MakeToken(new CPlaceholderSenderProperty("First Name")) + " {%bad%}";

			text.Load(strTemplate, m_sender, m_message, m_context.Services);
			// The First Name token resolves to givenName, while the unknown {%bad%} token is left
			// as written.
			Assert.Equal("Regards, John {%bad%}", text.Value);

			text.AddDemoMarker = true;
			// With no sender data the template comes back untouched, with only the marker
			// appended.
			text.Load(strTemplate, null, m_message, m_context.Services);
			Assert.Equal(strTemplate + "[demo]", text.Value);
		}

		[Fact]
		public void HtmlFillsTheBodyEncodesAndAttachesImages()
		{
			CDisclaimerTextHtml text = new CDisclaimerTextHtml(true, m_context.m_log);
			text.DemoMarker = "<i>demo</i>";
			text.AddDemoMarker = true;
			CContentImagesContainer images = new CContentImagesContainer();
			string strTemplate = "<html><head><title>t</title></head><body>\n<p>" + CTemplates.Span(new CPlaceholderMessageSubject()) +
				" <span>ü</span><img src=\"Images/logo.png\"><img src=\"http://host/a.png\"></p>\n</body></html>";

			text.Load(strTemplate, "/templates/bottom.htm", m_sender, m_message, images, m_context.Services);

			// Expected: the head and the newlines around the body are dropped, and the subject and
			// ü become hexadecimal entities. The relative image becomes a cid reference, the
			// marker is followed by a br, and the absolute http image is kept.
			Assert.Equal("<p>Q&amp;A &#xe9; <span>&#xfc;</span><img src=\"cid:logo.png\"><img src=\"http://host/a.png\"></p><i>demo</i><br>", text.Value);
			CContentAttachmentDesc image = images.GetAllItems().Single();
			// The relative src is resolved against the template file's folder.
			Assert.Equal(Path.GetFullPath("/templates/Images/logo.png"), image.FilePath);
			Assert.Equal("logo.png", image.ContentID);
		}

		[Fact]
		public void HtmlDocumentKeepsItsBodyAndTakesTheMarkerBeforeItsEnd()
		{
			CDisclaimerTextHtml text = new CDisclaimerTextHtml(false, m_context.m_log);
			text.ExtractHtmlBody = false;
			text.EncodeHtmlEntities = true;
			text.AddDemoMarker = true;
			text.DemoMarker = "<i>demo</i>";

			text.Load("<html><body>é<img src=\"logo.png\"></body></html>", "/templates/", m_sender, m_message, null, m_context.Services);
			// With body extraction off the whole document is kept and é becomes a decimal entity.
			// With no image container, the image src becomes a full file path, and the marker goes
			// before the closing body tag.
			Assert.Equal("<html><body>&#233;<img src=\"" + Path.GetFullPath("/templates/logo.png") + "\"><i>demo</i></body></html>", text.Value);

			text.Load("", "", m_sender, m_message, null, m_context.Services);
			// An empty HTML template stays empty even with the marker switched on.
			Assert.Equal("", text.Value);
		}

		[Fact]
		public void RtfReplacesFieldsDropsEmptyRangesAndAddsTheMarker()
		{
			CDisclaimerTextRtf text = new CDisclaimerTextRtf(m_context.m_log);
			text.DemoMarker = CTemplates.Rtf("[demo]");
			string strTemplate = CTemplates.Rtf("Hi ", new CPlaceholderSenderProperty("First Name"), "!",
				new CPlaceholderRtOpenTag(), " Dept ", new CPlaceholderSenderProperty("Department"), new CPlaceholderRtCloseTag(),
				new CPlaceholderRtOpenTag(), " (", new CPlaceholderSenderProperty("First Name"), ")", new CPlaceholderRtCloseTag());

			text.Load(strTemplate, m_sender, m_message, m_context.Services);
			// The range holding Department is dropped because the sender has no such value; the
			// range whose field resolves is kept.
			Assert.Equal("Hi John! (John)", CTemplates.Text(text.Value));

			text.AddDemoMarker = true;
			text.Load(strTemplate, m_sender, m_message, m_context.Services);
			Assert.Equal("Hi John! (John)[demo]", CTemplates.Text(text.Value));

			text.Load("", m_sender, m_message, m_context.Services);
			// Unlike HTML, an empty RTF template still yields the marker.
			Assert.Equal("[demo]", CTemplates.Text(text.Value));

			text.AddDemoMarker = false;
			text.Load(strTemplate, null, m_message, m_context.Services);
			// Null sender data with the marker off returns the template unchanged, fields
			// included.
			Assert.Equal(strTemplate, text.Value);
		}
	}
}
