using System;

namespace Common
{
    /// <summary>
    /// Represents a version number assigned to configuration archetype.
    /// </summary>
	[Serializable()]
	public class CSettingsVersion
	{
		/// <summary>
		/// Defaults to 1 for instances built with the parameterless constructor.
		/// </summary>
		protected int m_iVersionNumber = 1;

		/// <summary>
		/// Creates an instance of a setting version archetype.
		/// </summary>
		public CSettingsVersion()
		{
		}

		/// <summary>
		/// Creates an instance of a setting version archetype with predetermined version.
		/// </summary>
		/// <param name="iVersion">Version number to use.</param>
		public CSettingsVersion(int iVersion)
		{
			m_iVersionNumber = iVersion;
		}

		/// <summary>
		/// Gets or sets the version number.
		/// </summary>
		public int VersionNumber
		{
			get{return m_iVersionNumber;}
			set{m_iVersionNumber = value;}
		}
	}
}
