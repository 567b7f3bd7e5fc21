using Common;
using ER.Shared.RulesProcessor.Parser;
using TXTextControl;

namespace C2TextProcessingEx
{
	/// <summary>
	/// A field of an RTF document with the placeholder its name carries and the value computed
	/// for it.
	/// </summary>
	public class CRtfPlaceholderEx
	{
		public CRtfPlaceholderEx(TextField field, IPlaceholderDesc placeholder, IPlaceholderValue value)
		{
			Field = field;
			Placeholder = placeholder;
			Value = value;
		}

		public TextField Field { get; private set; }

		public IPlaceholderDesc Placeholder { get; private set; }

		public IPlaceholderValue Value { get; private set; }

		/// <summary>
		/// True when the value is an empty text.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				CPlaceholderValueString value = Value as CPlaceholderValueString;
				return (value != null) && (value.Text.Length == 0);
			}
		}
	}
}
