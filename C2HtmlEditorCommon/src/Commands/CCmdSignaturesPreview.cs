/*
 * Command carrying a DisclaimerFormat in a backing field, set in the constructor and readable or
 * replaceable through Format.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
	public class CCmdSignaturesPreview : ICmd
	{
		private DisclaimerFormat m_format;
		public CCmdSignaturesPreview(DisclaimerFormat format)
		{
			m_format = format;
		}

		public DisclaimerFormat Format
		{
			get
			{
				return m_format;
			}
			set
			{
				m_format = value;
			}
		}

	}
}
