/*
 * Runs CPlaceholderValueCalculator over one placeholder at a time and checks the value it
 * produces. Each test gets a fresh context, a message with two recipients, a sender held in the
 * test directory cache with two properties, and a temporary folder for rotating files. Value
 * builds a new calculator from the current sender, message, log and services, so changing m_sender
 * or the message between calls changes later results. Dispose removes the temporary folder, and
 * also a RulesProcessorTests folder under the user's application data folder if one exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using AD;
using Common;
using ER.Shared.Placeholders;
using ER.Shared.RulesProcessor.Parser;
using ER.Shared.RulesProcessor.Services;
using Xunit;

namespace Tests.RulesProcessor
{
	public class CPlaceholderValueCalculatorTests : IDisposable
	{
		private CTestContext m_context = new CTestContext();
		private CTestMessage m_message = new CTestMessage("a@x.com", "b@x.com");
		private UserAdData m_sender;
		private string m_strFolder = Path.Combine(Path.GetTempPath(), "CalcTests-" + Guid.NewGuid().ToString("N"));

		public CPlaceholderValueCalculatorTests()
		{
			Directory.CreateDirectory(m_strFolder);
			// The cached sender has a given name and a web page padded with spaces; single tests
			// add further properties.
			m_sender = m_context.m_cache.Add("sender@x.com",
				new KeyValuePair<string, IADValue>("givenName", new ADValueString("John")),
				new KeyValuePair<string, IADValue>("wWWHomePage", new ADValueString(" www.example.com ")));
			m_message.Subject = "Quarterly Report";
		}

		public void Dispose()
		{
			Directory.Delete(m_strFolder, true);
			string strProductDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RulesProcessorTests");
			if (Directory.Exists(strProductDir))
				Directory.Delete(strProductDir, true);
		}

		private IPlaceholderValue Value(IPlaceholderDesc placeholder)
		{
			// A new calculator per call means no result carries over; counters and caches that
			// persist between calls live in the shared services.
			CPlaceholderValueCalculator calculator = new CPlaceholderValueCalculator(new CParserParams(m_sender, m_message, m_context.m_log, m_context.Services));
			calculator.Proceed(placeholder);
			return calculator.Result;
		}

		private string Text(IPlaceholderDesc placeholder)
		{
			// The cast makes a test fail with InvalidCastException if the placeholder yields a
			// value of another kind.
			return ((CPlaceholderValueString)Value(placeholder)).Text;
		}

		private static T Formatted<T>(T placeholder, EnumTextualPlaceholderFormatting formatting) where T : CPlaceholderTextual
		{
			// Sets the letter case in place and returns the same placeholder, so it can be built
			// inline.
			placeholder.Formatting = formatting;
			return placeholder;
		}

		[Fact]
		public void SenderPropertyKnownUnknownAndMailFallback()
		{
			// 'First Name' comes from the givenName property, and UpperCase applies to the value.
			Assert.Equal("JOHN", Text(Formatted(new CPlaceholderSenderProperty("First Name"), EnumTextualPlaceholderFormatting.UpperCase)));
			// A name the calculator does not know comes back as itself, while 'Department', which
			// the sender lacks, gives empty text. 'E-Mail Address' comes from the sender's cached
			// address.
			Assert.Equal("Shoe Size", Text(new CPlaceholderSenderProperty("Shoe Size")));
			Assert.Equal("", Text(new CPlaceholderSenderProperty("Department")));
			Assert.Equal("sender@x.com", Text(new CPlaceholderSenderProperty("E-Mail Address")));
			// With no sender, a known property gives empty text.
			m_sender = null;
			Assert.Equal("", Text(new CPlaceholderSenderProperty("First Name")));
		}

		[Fact]
		public void LinksAreHtml()
		{
			CPlaceholderValueString mail = (CPlaceholderValueString)Value(new CPlaceholderSenderEmailAsLink());
			Assert.Equal("<a href=\"mailto:sender@x.com\">sender@x.com</a>", mail.Text);
			Assert.Equal(EnumMailFormat.formatHtml, mail.Format);
			Assert.Equal("<a href=\"http://www.example.com\">www.example.com</a>", Text(new CPlaceholderSenderWebPageAsLink()));
		}

		[Fact]
		public void PhotoIsWrittenToTheCache()
		{
			Guid guid = Guid.NewGuid();
			MemoryStream png = new MemoryStream();
			using (Bitmap bitmap = new Bitmap(2, 2))
				bitmap.Save(png, ImageFormat.Png);
			// The directory object id names the cached file, and the thumbnail bytes are its
			// content.
			m_sender.Properties.Add("objectGUID", new ADValueBinary(guid.ToByteArray()));
			m_sender.Properties.Add("thumbnailPhoto", new ADValueBinary(png.ToArray()));

			string strPath = ((CPlaceholderValueImage)Value(new CPlaceholderSenderPhoto())).ImagePath;
			// The file is named by the GUID plus .png, inside a folder named PhotoCache.
			Assert.Equal(guid + ".png", Path.GetFileName(strPath));
			Assert.Equal("PhotoCache", Path.GetFileName(Path.GetDirectoryName(strPath)));
			Assert.Equal(png.ToArray().Length > 0, File.Exists(strPath));
		}

		[Fact]
		public void RotatingImageGoesInTurnAndWraps()
		{
			// Only a.png and b.gif count as images, and c.txt is ignored; the default mode may
			// return either image.
			File.WriteAllText(Path.Combine(m_strFolder, "a.png"), "");
			File.WriteAllText(Path.Combine(m_strFolder, "b.gif"), "");
			File.WriteAllText(Path.Combine(m_strFolder, "c.txt"), "");
			CPlaceholderRotatingImage placeholder = new CPlaceholderRotatingImage();
			placeholder.FolderPath = m_strFolder;

			Assert.Contains(Path.GetFileName(((CPlaceholderValueImage)Value(placeholder)).ImagePath), new[] { "a.png", "b.gif" });

			// Sequential mode steps through the two images in turn, so the third call returns the
			// first path again.
			placeholder.WorkingMode = CPlaceholderRotating.EnumWorkingMode.Sequential;
			string strFirst = ((CPlaceholderValueImage)Value(placeholder)).ImagePath;
			string strSecond = ((CPlaceholderValueImage)Value(placeholder)).ImagePath;
			Assert.NotEqual(strFirst, strSecond);
			Assert.Equal(strFirst, ((CPlaceholderValueImage)Value(placeholder)).ImagePath);
		}

		[Fact]
		public void RotatingTextTakesItsFormatFromTheFile()
		{
			CPlaceholderRotatingText placeholder = new CPlaceholderRotatingText();
			placeholder.FolderPath = m_strFolder;
			placeholder.Formatting = EnumTextualPlaceholderFormatting.UpperCase;

			// The file's extension sets the value's format: .htm gives HTML holding only the
			// body's content, .rtf gives RTF, and .txt gives plain text. UpperCase applies to the
			// HTML tags as well as the text.
			File.WriteAllText(Path.Combine(m_strFolder, "a.htm"), "<html><body><b>Hi</b></body></html>");
			CPlaceholderValueString value = (CPlaceholderValueString)Value(placeholder);
			Assert.Equal(EnumMailFormat.formatHtml, value.Format);
			Assert.Equal("<B>HI</B>", value.Text);

			File.Delete(Path.Combine(m_strFolder, "a.htm"));
			File.WriteAllText(Path.Combine(m_strFolder, "a.rtf"), CTemplates.Rtf("Rich text"));
			value = (CPlaceholderValueString)Value(placeholder);
			Assert.Equal(EnumMailFormat.formatRtf, value.Format);
			// For RTF, the letter case is checked on the text that CTemplates.Text extracts.
			Assert.Equal("RICH TEXT", CTemplates.Text(value.Text));

			File.Delete(Path.Combine(m_strFolder, "a.rtf"));
			File.WriteAllText(Path.Combine(m_strFolder, "a.txt"), "plain");
			value = (CPlaceholderValueString)Value(placeholder);
			Assert.Equal(EnumMailFormat.formatPureText, value.Format);
			Assert.Equal("PLAIN", value.Text);
		}

		[Fact]
		public void RecipientsAllShortAndOriginal()
		{
			// All recipients are joined by ';'. The short form shows the first recipient plus the
			// count of the rest, '(+1)'. The original recipient is the first one, and the original
			// sender is the cached sender's address.
			Assert.Equal("a@x.com;b@x.com", Text(new CPlaceholderRecipientAddress()));
			Assert.Equal("A@X.COM(+1)", Text(Formatted(new CPlaceholderRecipientShort(), EnumTextualPlaceholderFormatting.UpperCase)));
			Assert.Equal("a@x.com", Text(new CPlaceholderOriginalRecipient()));
			Assert.Equal("sender@x.com", Text(new CPlaceholderOriginalSender()));

			// With no recipients, both the short form and the original recipient give empty text.
			m_message.m_recipients.Clear();
			Assert.Equal("", Text(new CPlaceholderRecipientShort()));
			Assert.Equal("", Text(new CPlaceholderOriginalRecipient()));
		}

		[Fact]
		public void MessageTextFieldsTakeTheirLetterCase()
		{
			m_message.MessageID = "<Id@Host>";
			// Subject and message id take the chosen letter case, and the original subject keeps
			// its own; the id's angle brackets pass through unescaped.
			Assert.Equal("quarterly report", Text(Formatted(new CPlaceholderMessageSubject(), EnumTextualPlaceholderFormatting.LowerCase)));
			Assert.Equal("Quarterly Report", Text(new CPlaceholderOriginalSubject()));
			Assert.Equal("<ID@HOST>", Text(Formatted(new CPlaceholderMessageID(), EnumTextualPlaceholderFormatting.UpperCase)));
		}

		[Fact]
		public void TimesUseTheirFormatOrFallBack()
		{
			m_message.MessageTime = new DateTime(2030, 5, 17, 14, 30, 0);
			CPlaceholderMessageTime messageTime = new CPlaceholderMessageTime();
			messageTime.Format = "yyyy-MM-dd HH:mm";
			Assert.Equal("2030-05-17 14:30", Text(messageTime));
			// '%' alone is not a valid custom format, so the value falls back to the parameterless
			// DateTime.ToString().
			messageTime.Format = "%";
			Assert.Equal(m_message.MessageTime.ToString(), Text(messageTime));

			CPlaceholderDateTime now = new CPlaceholderDateTime();
			now.Format = "yyyy";
			Assert.Equal(DateTime.Now.Year.ToString(), Text(now));
			now.Format = "%";
			// Only the first five characters are compared, so the clock moving on between the two
			// reads does not fail the test.
			Assert.Equal(DateTime.Now.ToString().Substring(0, 5), Text(now).Substring(0, 5));
		}

		[Fact]
		public void CountersGoUpPerResetModeAndUniqueNumbersDiffer()
		{
			CPlaceholderCounter counter = new CPlaceholderCounter();
			// The count persists across calculators, so consecutive calls give 1 and then 2. Each
			// new reset mode gives 1 on its first use.
			Assert.Equal("1", Text(counter));
			Assert.Equal("2", Text(counter));
			foreach (CPlaceholderCounter.EnumResetMode mode in new[] { CPlaceholderCounter.EnumResetMode.Daily, CPlaceholderCounter.EnumResetMode.Monthly, CPlaceholderCounter.EnumResetMode.Annually })
			{
				counter.ResetMode = mode;
				Assert.Equal("1", Text(counter));
			}
			// Two unique numbers in a row differ.
			Assert.NotEqual(Text(new CPlaceholderUniqueNumber()), Text(new CPlaceholderUniqueNumber()));

			// Without services, the counter still yields 1 rather than failing.
			CParserParams noServices = new CParserParams(m_sender, m_message, m_context.m_log, null);
			CPlaceholderValueCalculator calculator = new CPlaceholderValueCalculator(noServices);
			calculator.Proceed(counter);
			Assert.Equal("1", ((CPlaceholderValueString)calculator.Result).Text);
		}

		[Fact]
		public void CountersStartAgainInANewPeriod()
		{
			CCounter[] counters = { new CCounterDaily(), new CCounterMonthly(), new CCounterAnnually(), new CCounterNotReset() };
			foreach (CCounter counter in counters)
			{
				counter.Value = 41;
				// An lmt 400 days back lies in an earlier day, month and year, so the three
				// resetting counters restart at 1 while the non-resetting one goes on from 41 to
				// 42.
				counter.lmt = DateTime.Now.AddDays(-400);
			}
			Assert.Equal(new long[] { 1, 1, 1, 42 }, Array.ConvertAll(counters, x => x.Increment()));
			Assert.Equal(new long[] { 2, 2, 2, 43 }, Array.ConvertAll(counters, x => x.Increment()));
		}

		[Fact]
		public void AttachmentsAsNamesPathsAndLinks()
		{
			m_message.m_attachments.Add(new CTestAttachment("a.txt", "/files/a.txt"));
			m_message.m_attachments.Add(new CTestAttachment("b&c.pdf", ""));
			CPlaceholderMessageAttachmentsFilenames names = new CPlaceholderMessageAttachmentsFilenames();
			// Names are joined by ', '. In name-and-path mode each becomes 'name - path', and an
			// empty path leaves just 'name -'.
			Assert.Equal("a.txt, b&c.pdf", Text(names));
			names.Mode = CPlaceholderMessageAttachmentsFilenames.EnumMode.FileNameAndFilePath;
			Assert.Equal("a.txt - /files/a.txt, b&c.pdf -", Text(names));
			// As links, an attachment with a path becomes an anchor to that path, while one
			// without a path stays plain text with & escaped as &amp;.
			Assert.Equal("<a href=\"/files/a.txt\">a.txt</a>, b&amp;c.pdf", Text(new CPlaceholderMessageAttachmentsFilenamesAsLinks()));
		}

		[Fact]
		public void QRCodeIsEncodedOnceAndCached()
		{
			CPlaceholderQRCode placeholder = new CPlaceholderQRCode();
			// The markup mixes fixed text with the first-name placeholder, so the encoded text is
			// that text with the name filled in.
			placeholder.QRCodeMarkup = CTemplates.Rtf("Mail ", new CPlaceholderSenderProperty("First Name"));
			string strPath = ((CPlaceholderValueImage)Value(placeholder)).ImagePath;
			using (Image image = Image.FromFile(strPath))
				Assert.True(image.Width > 20);
			// A second evaluation returns the same image path. The services' QR cache holds the
			// item under the filled-in text followed by 25.
			Assert.Equal(strPath, ((CPlaceholderValueImage)Value(placeholder)).ImagePath);
			Assert.Equal(strPath, m_context.Services.GetService<CServiceQRImages>().GetQRItem("Mail John25").ImagePath);
		}

		[Fact]
		public void SendingServerNameIsThisMachinesName()
		{
			string strName = Text(new CPlaceholderSendingServerName());
			// Compares the first label of the host name, without regard to case, against the start
			// of the value.
			Assert.StartsWith(System.Net.Dns.GetHostName().Split('.')[0], strName, StringComparison.OrdinalIgnoreCase);
		}
	}
}
