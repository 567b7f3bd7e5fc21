using System;

namespace ES.Lib
{
	/// <summary>
	/// The licence data the settings server hands its clients; this library only carries it.
	/// </summary>
	[Serializable]
	public class CLicenseBlob
	{
	}

	/// <summary>
	/// The licence data in its second form; this library only carries it.
	/// </summary>
	[Serializable]
	public class CLicenseBlob2
	{
	}
}
