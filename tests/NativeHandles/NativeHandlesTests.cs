/*
 * Tests the disclaimer finder service for HTML, RTF and plain text, the reference-counted native
 * handle around the text finder, and the unique counter identifier. The finder cases show that a
 * disclaimer is found when its words appear in order in the message despite markup, entities,
 * extra spaces and line breaks. They also show it is not found when other words split it or a word
 * differs.
 */
using ER.Shared.RulesProcessor.Support;
using NativeHandles;
using SELRANO.Shared.RulesProcessor.Support.Native;
using Xunit;

namespace Tests.NativeHandles
{
	public class CServiceDisclaimerFinderTests
	{
		[Theory]
		[InlineData("html", "<p>Best regards,<br>John &amp; Co.</p>", "<html><head><style>p{}</style></head><body><div>Hi</div><div class=x>Best&nbsp; regards,</div>\r\n<span>John &amp; Co.</span></body></html>", true)]
		[InlineData("html", "<p>Best regards</p>", "<p>Best</p><p>wishes, regards</p>", false)]
		[InlineData("rtf", "Best regards,\nJohn", "Hi\r\n\r\nBest  regards,\r\n\tJohn\r\n", true)]
		[InlineData("rtf", "Best regards, John", "Best regards, Jane", false)]
		[InlineData("text", "Best regards,\r\nJohn", "Hi\n\nBest regards, John\n", true)]
		[InlineData("text", "Best regards", "Best\nwishes", false)]
		public void FindsDisclaimerOnItsTextOnly(string strFormat, string strWhat, string strWhere, bool bFound)
		{
			CServiceDisclaimerFinder service = new CServiceDisclaimerFinder();
			// Dispatches on the format string: anything other than html or rtf goes to the plain
			// text finder.
			bool bResult = strFormat == "html" ? service.FindHtml(strWhat, strWhere)
				: strFormat == "rtf" ? service.FindRtf(strWhat, strWhere)
				: service.FindPureText(strWhat, strWhere);
			Assert.Equal(bFound, bResult);
		}

		[Fact]
		public unsafe void ReleasingAHandleTwiceDropsOneReferenceOnly()
		{
			CDisclaimerFinderText* ptr = CDisclaimerFinderText.Create();
			TextDisclaimerFinderHandle first = new TextDisclaimerFinderHandle(ptr);
			using (TextDisclaimerFinderHandle second = new TextDisclaimerFinderHandle(ptr))
			{
				// Release followed by Dispose on the same handle drops only one reference, so the
				// count stays at 1, held by the second handle, whose pointer stays usable.
				first.Release();
				first.Dispose();
				Assert.Equal(1, ptr->m_header.m_iRefCount);
				Assert.True(second.GetPointer()->Find("a b", "x a\nb"));
			}
		}
	}

	public class CUniqueCounterGeneratorTests
	{
		[Fact]
		public void GivesOneIdentifierPerPathAndNumber()
		{
			// The identifier depends on both arguments: the same pair gives the same string, and
			// changing either the number or the path gives another.
			string strId = CUniqueCounterGenerator.Proceed(@"C:\Agent\RulesProcessor.dll", 7);
			Assert.Equal(strId, CUniqueCounterGenerator.Proceed(@"C:\Agent\RulesProcessor.dll", 7));
			Assert.NotEqual(strId, CUniqueCounterGenerator.Proceed(@"C:\Agent\RulesProcessor.dll", 8));
			Assert.NotEqual(strId, CUniqueCounterGenerator.Proceed(@"D:\Agent\RulesProcessor.dll", 7));
		}
	}
}
