using System.Text.RegularExpressions;
using C2Common.LogFile;

namespace ER.Shared.RulesProcessor.TextProcessors
{
	/// <summary>
	/// Where the new reply text of a message ends and the quoted earlier message begins.
	/// </summary>
	public class CDisclaimerPositionFinderResult
	{
		public CDisclaimerPositionFinderResult(int iPosition, string strDescription)
		{
			Position = iPosition;
			Description = strDescription;
		}

		/// <summary>
		/// Index into the searched text.
		/// </summary>
		public int Position { get; private set; }

		/// <summary>
		/// What was found there.
		/// </summary>
		public string Description { get; private set; }
	}

	/// <summary>
	/// Finds the first of the marks that begin a quoted earlier message: the earliest one found
	/// wins. Proceed gives null for a new message, which has none.
	/// </summary>
	public abstract class CDisclaimerPositionFinder
	{
		private IC2LogFile2 m_logFile;
		private Regex[] m_marks;

		protected CDisclaimerPositionFinder(IC2LogFile2 logFile, params string[] marks)
		{
			m_logFile = logFile;
			m_marks = new Regex[marks.Length];
			for (int i = 0; i < marks.Length; i++)
				m_marks[i] = new Regex(marks[i], RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
		}

		public CDisclaimerPositionFinderResult Proceed(string strText)
		{
			Match first = null;
			foreach (Regex mark in m_marks)
			{
				Match match = mark.Match(strText ?? string.Empty);
				if (match.Success && (first == null || match.Index < first.Index))
					first = match;
			}

			if (first == null)
			{
				m_logFile.LogInfoMessage("No quoted message found.", EnumC2LogFileLevel.low);
				return null;
			}
			return new CDisclaimerPositionFinderResult(first.Index, first.Value.Trim());
		}
	}

	/// <summary>
	/// In plain text (and in the text of an RTF body) a quote begins at the line of an
	/// "Original Message" separator, an "On ... wrote:" line, a "From:" line followed by a
	/// "Sent:" or "Date:" line (or at the line of ten or more underscores right before that
	/// "From:" line), or the first line quoted with '&gt;'.
	/// </summary>
	public class CDisclaimerPositionFinderPureText : CDisclaimerPositionFinder
	{
		public CDisclaimerPositionFinderPureText(IC2LogFile2 logFile)
			: base(logFile,
				@"^[ \t]*-{2,}[ \t]*Original Message[ \t]*-{2,}",
				@"^[ \t]*On [^\n]{1,200}wrote:[ \t]*\r?$",
				@"^([ \t]*_{10,}[ \t]*\r?\n)?[ \t]*From:[^\n]*\n([^\n]*\n)?[ \t]*(Sent|Date):",
				@"^>")
		{
		}
	}

	public class CDisclaimerPositionFinderRtf : CDisclaimerPositionFinderPureText
	{
		public CDisclaimerPositionFinderRtf(IC2LogFile2 logFile) : base(logFile)
		{
		}
	}

	/// <summary>
	/// In HTML a quote begins at the reply header block mail clients write (Outlook's
	/// divRplyFwdMsg, a gmail_quote), a blockquote, the paragraph or block holding an
	/// "Original Message" separator, the block holding a "From:" header line followed by a
	/// "Sent:" or "Date:" line, the block holding an "On ... wrote:" line, or a separator rule
	/// (&lt;hr&gt;) right before such a reply header. Markup and &amp;nbsp; between the words
	/// don't count.
	/// </summary>
	public class CDisclaimerPositionFinderHtml : CDisclaimerPositionFinder
	{
		private const string MARKUP = @"(\s|&nbsp;|<[^>]*>)*";
		private const string LINE = @"([^<]|<(?!br\b|/?(p|div)\b)[^>]*>){1,300}?";
		private const string REPLY_HEADER = @"<div\b[^>]*\bid=[""']?divRplyFwdMsg\b[^>]*>";
		private const string FROM_HEADER = @"<(p|div)\b[^>]*>" + MARKUP + "From:" + LINE + @"(<br\b[^>]*>|</(p|div)>)" + MARKUP + "(Sent|Date):";

		public CDisclaimerPositionFinderHtml(IC2LogFile2 logFile)
			: base(logFile,
				REPLY_HEADER,
				@"<div\b[^>]*\bclass=[""']?gmail_quote\b[^>]*>",
				@"<blockquote\b[^>]*>",
				@"<(p|div)\b[^>]*>" + MARKUP + @"-{2,}\s*Original Message\s*-{2,}",
				FROM_HEADER,
				@"<(p|div)\b[^>]*>" + MARKUP + @"On\s" + LINE + "wrote:",
				@"<hr\b[^>]*>(?=(\s|&nbsp;|<br\b[^>]*>)*(" + REPLY_HEADER + "|" + FROM_HEADER + "))")
		{
		}
	}
}
