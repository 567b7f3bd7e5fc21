namespace ES.Lib
{
	/// <summary>
	/// The product's fixed settings.
	/// </summary>
	public static class CProductConfig
	{
		/// <summary>
		/// Names the product in messages and its folder under the shared application data.
		/// </summary>
		public const string ProductName = "EmailSignatures";
	}
}
