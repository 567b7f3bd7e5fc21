using System;

namespace AD
{
	/// <summary>
	/// How a property value is compared: the whole value, or a part of it, ignoring case.
	/// </summary>
	[Serializable]
	public enum EnumComparsionType
	{
		ct_StartsWithExact,
		ct_Contains
	}

	/// <summary>
	/// Value a directory property is compared with, and how.
	/// </summary>
	[Serializable]
	public class ADPropertyCompareCriterion
	{
		private IADValue m_propertyValue;
		private EnumComparsionType m_comparsionType;

		public ADPropertyCompareCriterion(IADValue propertyValue, EnumComparsionType comparsionType)
		{
			m_propertyValue = propertyValue;
			m_comparsionType = comparsionType;
		}

		public IADValue PropertyValue
		{
			get { return m_propertyValue; }
		}

		public EnumComparsionType ComparsionType
		{
			get { return m_comparsionType; }
		}
	}
}
