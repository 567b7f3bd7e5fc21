using System;
using System.Text.RegularExpressions;

namespace SELRANO.Shared.RulesProcessor.Support.Native
{
	/// <summary>
	/// Native finder of a disclaimer in plain text (also the text renderings of RTF bodies).
	/// White space and line breaks are folded to one space on both sides before comparing.
	/// </summary>
	public struct CDisclaimerFinderText
	{
		public NativeObject m_header;

		public static unsafe CDisclaimerFinderText* Create()
		{
			return (CDisclaimerFinderText*)NativeObject.Alloc(sizeof(CDisclaimerFinderText));
		}

		/// <summary>
		/// An empty (or all white space) disclaimer is never found.
		/// </summary>
		public bool Find(string strWhat, string strWhere)
		{
			return FindText(strWhat, strWhere);
		}

		internal static bool FindText(string strWhat, string strWhere)
		{
			string strWhatFolded = Fold(strWhat);
			return strWhatFolded.Length != 0 && Fold(strWhere).IndexOf(strWhatFolded, StringComparison.Ordinal) >= 0;
		}

		private static string Fold(string strText)
		{
			return Regex.Replace(strText ?? String.Empty, @"\s+", " ").Trim();
		}
	}
}
