namespace ER.Shared.RulesProcessor.Support
{
	/// <summary>
	/// Has no instance members, so instances carry no state.
	/// </summary>
	public class CUniqueCounterGenerator
	{
		/// <summary>
		/// An identifier of this installation (a hash of strPath) and this counter value: the same
		/// inputs give the same identifier, other numbers on one path always other ones.
		/// </summary>
		public static string Proceed(string strPath, int iNumber)
		{
			uint uHash = 2166136261;
			foreach (char c in strPath ?? string.Empty)
			{
				uHash = unchecked((uHash ^ c) * 16777619);
			}
			return string.Format("{0:X8}-{1:X8}", uHash, iNumber);
		}
	}
}
