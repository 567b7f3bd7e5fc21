using System;

namespace ES.Lib.Settings
{
	/// <summary>
	/// The client application's settings, handed by the settings server to its clients.
	/// </summary>
	[Serializable]
	public class CClientAppSettings
	{
	}
}
