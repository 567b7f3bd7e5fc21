using Common;

namespace ER.Shared.RulesProcessor.Parser
{
	/// <summary>
	/// Value of a field: text or a picture.
	/// </summary>
	public interface IPlaceholderValue
	{
	}

	/// <summary>
	/// Text value, plain unless it says it is HTML or RTF.
	/// </summary>
	public class CPlaceholderValueString : IPlaceholderValue
	{
		public CPlaceholderValueString(string strText) : this(strText, EnumMailFormat.formatPureText)
		{
		}

		public CPlaceholderValueString(string strText, EnumMailFormat format)
		{
			Text = strText ?? string.Empty;
			Format = format;
		}

		public string Text { get; private set; }

		public EnumMailFormat Format { get; private set; }
	}

	/// <summary>
	/// Picture value: the path of its file.
	/// </summary>
	public class CPlaceholderValueImage : IPlaceholderValue
	{
		public CPlaceholderValueImage(string strImagePath)
		{
			ImagePath = strImagePath;
		}

		public string ImagePath { get; private set; }
	}
}
