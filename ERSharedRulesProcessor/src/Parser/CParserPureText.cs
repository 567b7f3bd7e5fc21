using System.Text.RegularExpressions;
using Common;
using ER.Shared.Placeholders.Utils;

namespace ER.Shared.RulesProcessor.Parser
{
	/// <summary>
	/// Replaces the fields of a plain-text template by their values. A field stands in a
	/// plain-text template as one token: "{%", the field's blob (CPlaceholderHelper), "%}". A token
	/// whose blob cannot be read is left as it is; a picture value gives no text.
	/// </summary>
	public class CParserPureText
	{
		private static Regex m_regexToken = new Regex(@"\{%(?<blob>[A-Za-z0-9+/=]*)%\}");

		/// <summary>
		/// The token that stands for the field in a plain-text template.
		/// </summary>
		public static string MakeToken(IPlaceholderDesc placeholder)
		{
			return "{%" + CPlaceholderHelper.PlaceholderToBlob(placeholder) + "%}";
		}

		/// <summary>
		/// Used instead of a CPlaceholderValueCalculator over the parser's params when set.
		/// </summary>
		public IPlaceholderValueCalculator CustomPlaceholdersCalculator { get; set; }

		public string Result { get; private set; }

		public void Proceed(string strTemplate, CParserParams sParams)
		{
			IPlaceholderValueCalculator calculator = CustomPlaceholdersCalculator ?? new CPlaceholderValueCalculator(sParams);

			Result = m_regexToken.Replace(strTemplate ?? string.Empty, delegate(Match match)
			{
				IPlaceholderDesc placeholder = CPlaceholderHelper.PlaceholderFromBlob(match.Groups["blob"].Value);
				if (placeholder == null)
					return match.Value;

				calculator.Proceed(placeholder);
				CPlaceholderValueString value = calculator.Result as CPlaceholderValueString;
				return (value == null) ? string.Empty : value.Text;
			});
		}
	}
}
