using System.IO;
using System.Text;

namespace ER.Shared.RulesProcessor.Utils
{
	/// <summary>
	/// Reads and writes a message body as text, in the character set the message names (UTF-8
	/// when it names none).
	/// </summary>
	public static class CMessageBody
	{
		public static string MessageBodyRead(IMessage message)
		{
			using (StreamReader reader = new StreamReader(message.GetBodyContentReadStream(), GetEncoding(message)))
			{
				return reader.ReadToEnd();
			}
		}

		public static void MessageBodyWrite(IMessage message, string strBody)
		{
			// written without a byte order mark
			byte[] data = GetEncoding(message).GetBytes(strBody);
			using (Stream stream = message.GetBodyContentWriteStream())
			{
				stream.Write(data, 0, data.Length);
			}
		}

		private static Encoding GetEncoding(IMessage message)
		{
			return string.IsNullOrEmpty(message.BodyCharset) ? Encoding.UTF8 : Encoding.GetEncoding(message.BodyCharset);
		}
	}
}
