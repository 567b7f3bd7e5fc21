/*
 * Tests the conversions between HTML and the TX Text Control formats. Placeholders must survive as
 * spans in HTML and as RTF fields named by the placeholder blob, while some placeholder types and
 * pictures are dropped depending on the target format. Pictures must be saved beside a base path
 * and load back from there, and the HTML parser must single out placeholder spans. Results are
 * checked by loading the RTF into a ServerTextControl and reading its text and fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using C2HtmlEditor.Common;
using C2HtmlEditor.Common.HTML.Parser;
using C2HtmlEditorSupport;
using Common;
using ER.Shared.Html;
using ER.Shared.Placeholders;
using ER.Shared.Placeholders.Utils;
using TXTextControl;
using Xunit;

namespace Tests.EditorCommon
{
	public class CConverterTests
	{
		/// <summary>
		/// The HTML span the design view builds for a placeholder, used as the expected form in the
		/// assertions.
		/// </summary>
		private static string Span(IPlaceholderDesc placeholder)
		{
			return new CControlHtmlDesignViewSupport().GeneratePlaceholderHtmlCode(placeholder.DisplayName, CPlaceholderHelper.PlaceholderToBlob(placeholder));
		}

		private static string RtfField(IPlaceholderDesc placeholder)
		{
			// An RTF field whose instruction is the placeholder blob and whose visible result is
			// the display name in braces, escaped for RTF.
			return @"{\field{\*\fldinst " + CPlaceholderHelper.PlaceholderToBlob(placeholder) + @"}{\fldrslt \{" + placeholder.DisplayName + @"\}}}";
		}

		/// <summary>
		/// The RTF's text and its fields as "name=text".
		/// </summary>
		private static Tuple<string, string[]> Read(string strRtf)
		{
			using (ServerTextControl control = new ServerTextControl(""))
			{
				control.Load(strRtf, StringStreamType.RichTextFormat);
				// A field's Name carries the blob, so each pair reads as blob={Display Name}.
				return Tuple.Create(control.Text, control.TextFields.Select(f => f.Name + "=" + f.Text).ToArray());
			}
		}

		private static string PngDataUri()
		{
			// A 2 by 2 PNG embedded as a data URI, so no image file is needed.
			using (Bitmap bitmap = new Bitmap(2, 2))
			using (MemoryStream png = new MemoryStream())
			{
				bitmap.Save(png, ImageFormat.Png);
				return "data:image/png;base64," + Convert.ToBase64String(png.ToArray());
			}
		}

		[Fact]
		public void HtmlToRtfAndBackKeepsThePlaceholder()
		{
			CPlaceholderSenderProperty phone = new CPlaceholderSenderProperty("Phone & Fax");
			string strBlob = CPlaceholderHelper.PlaceholderToBlob(phone);
			// The ampersand in the display name is entity-encoded in the span but plain in the RTF
			// text.
			string strSpan = "<span class=\"placeholder\" alt=\"" + strBlob + "\">{Phone &amp; Fax}</span>";
			Assert.Equal(strSpan, Span(phone));

			string strRtf = CConverter.ConvertFromHtmlToTxControlFormat("<p>Call " + strSpan + " now</p>", StringStreamType.RichTextFormat);
			Tuple<string, string[]> rtf = Read(strRtf);
			// The paragraph ends in a newline in the control's text, and converting back yields a
			// trailing br tag instead of a p element.
			Assert.Equal("Call {Phone & Fax} now\n", rtf.Item1);
			Assert.Equal(new[] { strBlob + "={Phone & Fax}" }, rtf.Item2);

			Assert.Equal("Call " + strSpan + " now<br>", CConverter.ConvertFromTxControlToHtmlFormat(strRtf, StringStreamType.RichTextFormat));
		}

		[Theory]
		[InlineData(StringStreamType.RichTextFormat, true)]
		[InlineData(StringStreamType.PlainText, false)]
		public void HtmlToTxFormatDropsHtmlOnlyFieldsAndPlainTextDropsPictures(StringStreamType target, bool bPicture)
		{
			CPlaceholderMessageSubject subject = new CPlaceholderMessageSubject();
			string strHtml = "<p>A<img src=\"" + PngDataUri() + "\">" + Span(new CPlaceholderSenderEmailAsLink()) + Span(subject) + "</p>";

			string strRtf = CConverter.ConvertFromHtmlToTxControlFormat(strHtml, target);

			// Pictures survive only the RichTextFormat target, and the sender-email-as-link
			// placeholder is dropped for both targets, leaving just the subject field. The result
			// is read as RTF in both cases.
			Assert.Equal(bPicture, strRtf.Contains(@"\pict"));
			Assert.Equal(new[] { CPlaceholderHelper.PlaceholderToBlob(subject) + "={Message Subject}" }, Read(strRtf).Item2);
		}

		[Fact]
		public void RtfToPureTextKeepsTheFieldsOfPlainTextAndRawTextDropsFields()
		{
			CPlaceholderMessageSubject subject = new CPlaceholderMessageSubject();
			string strRtf = @"{\rtf1 Mail " + RtfField(new CPlaceholderSenderEmailAsLink()) + " file " + RtfField(new CPlaceholderMessageAttachmentFilename()) + " re " + RtfField(subject) + @"\par}";

			string strResult = CConverter.ConvertFromRtfToPureTextFormat(strRtf);

			Tuple<string, string[]> result = Read(strResult);
			// The email-link and attachment-filename fields vanish with their text, leaving two
			// spaces where each stood, while the subject field stays. Raw plain text drops all
			// fields but keeps their visible text and ends the line with CR LF.
			Assert.Equal("Mail  file  re {Message Subject}\n", result.Item1);
			Assert.Equal(new[] { CPlaceholderHelper.PlaceholderToBlob(subject) + "={Message Subject}" }, result.Item2);
			Assert.Equal("Mail  file  re {Message Subject}\r\n", CConverter.ConvertFromRtfToRawPlainText(strResult));
		}

		[Fact]
		public void PicturesGoToNumberedFilesBesideTheBasePathAndComeBack()
		{
			string strDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			string strBase = Path.Combine(strDir, "template.htm");
			Directory.CreateDirectory(strDir);
			try
			{
				string strRtf = CConverter.ConvertFromHtmlToTxControlFormat("<p>x<img src=\"" + PngDataUri() + "\"></p>", StringStreamType.RichTextFormat);

				string strHtml = CConverter.ConvertFromTxControlToHtmlFormat(strRtf, StringStreamType.RichTextFormat, strBase);
				// Pictures are written to an Images folder beside the base path and referenced
				// relatively. The first conversion refers to Images\picture.png; a second
				// conversion refers to picture1.png, which is then on disk.
				Assert.Equal("x<img src=\"" + Path.Combine("Images", "picture.png") + "\"><br>", strHtml);
				Assert.Contains("picture1.png", CConverter.ConvertFromTxControlToHtmlFormat(strRtf, StringStreamType.RichTextFormat, strBase));
				Assert.True(File.Exists(Path.Combine(strDir, "Images", "picture1.png")));

				File.Copy(Path.Combine(strDir, "Images", "picture1.png"), Path.Combine(strDir, "company logo.png"));
				// Relative sources, including a file name with a space, are resolved against the
				// base path's folder, so both pictures come back as \pict groups.
				string strBack = CConverter.ConvertFromHtmlToTxControlFormat(strHtml + "<img src=\"company logo.png\">", StringStreamType.RichTextFormat, strBase);
				// Splitting on \pict yields one more piece than there are occurrences.
				Assert.Equal(2, strBack.Split(new[] { @"\pict" }, StringSplitOptions.None).Length - 1);
			}
			finally
			{
				Directory.Delete(strDir, true);
			}
		}

		[Fact]
		public void RtfLinkIsTextAndNotAField()
		{
			CPlaceholderMessageSubject subject = new CPlaceholderMessageSubject();
			string strRtf = @"{\rtf1 Visit {\field{\*\fldinst HYPERLINK ""http://www.example.com""}{\fldrslt www.example.com}} " + RtfField(subject) + "}";

			// A HYPERLINK field turns into its plain result text, while the placeholder field
			// becomes a span.
			Assert.Equal("Visit www.example.com " + Span(subject), CConverter.ConvertFromTxControlToHtmlFormat(strRtf, StringStreamType.RichTextFormat));
		}
	}

	public class CHtmlParserTests
	{
		[Fact]
		public void PlaceholderSpansBecomeOneFragmentOthersStayPlain()
		{
			CPlaceholderMessageSubject subject = new CPlaceholderMessageSubject();
			string strBlob = CPlaceholderHelper.PlaceholderToBlob(subject);
			string strUnclosed = "<span class=\"placeholder\" alt=\"" + strBlob + "\">";
			string strHtml = "<p><span class=\"x\">a</span>" + new CControlHtmlDesignViewSupport().GeneratePlaceholderHtmlCode("Message Subject", strBlob) +
				"</p><div>" + strUnclosed + "{Message Subject}</div>";

			List<ITextFragment> fragments = new CHtmlParser().Proceed(strHtml).ToList();

			// Only the complete placeholder span becomes a CTextFragmentPlaceholder, carrying the
			// display name, the blob and the placeholder object decoded from it.
			CTextFragmentPlaceholder placeholder = Assert.Single(fragments.OfType<CTextFragmentPlaceholder>());
			Assert.Equal("Message Subject", placeholder.Name);
			Assert.Equal(strBlob, placeholder.Blob);
			Assert.IsType<CPlaceholderMessageSubject>(placeholder.Placeholder);
			// Every other tag and text run stays a plain fragment, in order. The unclosed
			// placeholder span inside the div remains its own tag fragment, with its text as a
			// separate fragment.
			Assert.Equal(new[] { "<p>", "<span class=\"x\">", "a", "</span>", "</p>", "<div>", strUnclosed, "{Message Subject}", "</div>" },
				fragments.Where(f => f != placeholder).Select(f => f.Value));
		}
	}
}
