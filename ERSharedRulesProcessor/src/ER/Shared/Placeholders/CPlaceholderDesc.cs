using System;
using System.Globalization;
using Common;

namespace ER.Shared.Placeholders
{
	/// <summary>
	/// Letter case a textual field's value is put in.
	/// </summary>
	[Serializable]
	public enum EnumTextualPlaceholderFormatting
	{
		None,
		UpperCase,
		LowerCase,
		TitleCase
	}

	/// <summary>
	/// Puts a value in the letter case a field asks for.
	/// </summary>
	public static class CTextFormattingChanger
	{
		public static string Proceed(string strText, EnumTextualPlaceholderFormatting formatting)
		{
			if (string.IsNullOrEmpty(strText))
				return strText;

			switch (formatting)
			{
				case EnumTextualPlaceholderFormatting.UpperCase:
					return strText.ToUpper();
				case EnumTextualPlaceholderFormatting.LowerCase:
					return strText.ToLower();
				case EnumTextualPlaceholderFormatting.TitleCase:
					return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(strText.ToLower());
			}
			return strText;
		}
	}

	/// <summary>
	/// Base of the dynamic fields a template holds. A field exists in every mail format unless its
	/// class says otherwise.
	/// </summary>
	[Serializable]
	public abstract class CPlaceholderDesc : IPlaceholderDesc
	{
		private string m_strDisplayName;

		protected CPlaceholderDesc(string strDisplayName)
		{
			m_strDisplayName = strDisplayName;
		}

		public string DisplayName
		{
			get { return m_strDisplayName; }
		}

		public IPlaceholderDesc Clone()
		{
			return (IPlaceholderDesc)MemberwiseClone();
		}

		public virtual bool ExistInFormat(EnumMailFormat format)
		{
			return format != EnumMailFormat.formatNone;
		}
	}

	/// <summary>
	/// Field whose value is text put in the letter case it asks for.
	/// </summary>
	[Serializable]
	public abstract class CPlaceholderTextual : CPlaceholderDesc
	{
		private EnumTextualPlaceholderFormatting m_formatting = EnumTextualPlaceholderFormatting.None;

		protected CPlaceholderTextual(string strDisplayName) : base(strDisplayName)
		{
		}

		public EnumTextualPlaceholderFormatting Formatting
		{
			get { return m_formatting; }
			set { m_formatting = value; }
		}
	}

	/// <summary>
	/// Field that only HTML can show: a link or a picture.
	/// </summary>
	[Serializable]
	public abstract class CPlaceholderHtmlOnly : CPlaceholderTextual
	{
		protected CPlaceholderHtmlOnly(string strDisplayName) : base(strDisplayName)
		{
		}

		public override bool ExistInFormat(EnumMailFormat format)
		{
			return format == EnumMailFormat.formatHtml;
		}
	}
}
