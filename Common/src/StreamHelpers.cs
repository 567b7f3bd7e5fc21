using System.IO;

namespace Common
{
	public class StreamHelpers
	{
        /// <summary>
        /// Copies in 1024-byte chunks until Read returns 0; the target stream is neither rewound
        /// nor flushed.
        /// </summary>
        public static void ReadStreamFromFile(string strFilePath, Stream stream)
        {
            using (FileStream reader = new FileStream(strFilePath, FileMode.Open, FileAccess.Read))
            {
                byte[] chunck = new byte[1024];
                int numRead = reader.Read(chunck, 0, 1024);
                while (numRead > 0)
                {
                    stream.Write(chunck, 0, numRead);
                    numRead = reader.Read(chunck, 0, 1024);
                }
            }
        }
	
		/// <summary>
		/// Performs saving stream to specified file.
		/// </summary>
		/// <param name="strFilePath">Path to proceed.</param>
		public static void WriteStreamToFile(
			Stream stream, string strFilePath, int iChunkSize)
		{
			//create a read stream
			using (FileStream writer = new FileStream(strFilePath, FileMode.Create, FileAccess.ReadWrite))
			{
				// The chunk size must be positive; zero ends the copy at once with an empty file.
				byte[] unloaded = new byte[iChunkSize];			
				int numRead = stream.Read(unloaded, 0, iChunkSize);
				while(numRead > 0)
				{
					writer.Write(unloaded, 0, numRead);
					numRead = stream.Read(unloaded, 0, iChunkSize);
				}
				writer.Flush();
			}
		}

		/// <summary>
		/// Performs copying of the source stream to the target stream.
		/// </summary>
		/// <param name="streamSource">Stream to read from.</param>
		/// <param name="streamTarget">Stream to write to.</param>
		public static void WriteStreamToStream(
			Stream streamSource, Stream streamTarget)
		{
			byte[] chunck = new byte[1024];			
			int numRead = streamSource.Read(chunck, 0, 1024);
			while(numRead > 0)
			{
				streamTarget.Write(chunck, 0, numRead);
				numRead = streamSource.Read(chunck, 0, 1024);
			}
			// Copies from the source's current position to its end; neither stream is rewound or
			// closed.
			streamTarget.Flush();
		}
	}
}
