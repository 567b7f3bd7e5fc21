using System;

namespace C2Common.LogFile
{
	/// <summary>
	/// Importance of a log entry; the two pairs of names are the same levels.
	/// </summary>
	public enum EnumC2LogFileLevel
	{
		low = 0,
		medium = 1,
		ll_Info = low,
		ll_Debug = medium
	}

	/// <summary>
	/// Log file the processing writes its messages and failures to.
	/// </summary>
	public interface IC2LogFile2
	{
		void LogInfoMessage(string strMessage);
		void LogInfoMessage(string strMessage, EnumC2LogFileLevel level);
		void LogErrorMessage(string strMessage);
		void LogException(Exception ex, string strMessage);
	}
}
