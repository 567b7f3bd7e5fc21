using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Common;

namespace ER.Shared.Placeholders.Utils
{
	/// <summary>
	/// Writes a field as a blob and reads it back: Base64 of its BinaryFormatter stream, which holds
	/// no quote or white space, so it fits an HTML attribute or a text field's name.
	/// </summary>
	public static class CPlaceholderHelper
	{
		public static string PlaceholderToBlob(IPlaceholderDesc placeholder)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, placeholder);
				return Convert.ToBase64String(stream.ToArray());
			}
		}

		/// <summary>
		/// Returns null for an empty or unreadable blob.
		/// </summary>
		public static IPlaceholderDesc PlaceholderFromBlob(string strBlob)
		{
			if (string.IsNullOrEmpty(strBlob))
				return null;

			try
			{
				using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(strBlob)))
				{
					return new BinaryFormatter().Deserialize(stream) as IPlaceholderDesc;
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
