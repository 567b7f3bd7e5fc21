using System;

namespace ES.Lib.Settings
{
	/// <summary>
	/// The updating service's settings, handed by the settings server to its clients.
	/// </summary>
	[Serializable]
	public class CUpdatingServiceSettings
	{
	}
}
