namespace Common
{
    /// <summary>
    /// Represents a description of a content attachment that consists of the file path and the file to use as the contentID.
    /// </summary>
    public class CContentAttachmentDesc
    {
        /// <summary>
        /// Both values are fixed at construction and exposed read-only.
        /// </summary>
        private string m_strContentID;
        private string m_strFilePath;
		/// <summary>
		/// Constructs an instance of the description.
		/// </summary>
		/// <param name="strFilePath">Valid file path to attachment file.</param>
		/// <param name="strConentID">Content ID for the attachment specified as string.</param>
        public CContentAttachmentDesc(string strFilePath, string strConentID)
        {
            m_strFilePath = strFilePath;
            m_strContentID = strConentID;
        }
    
        /// <summary>
        /// Gets content ID for retreiving attachment of content type by any available messaging API.
        /// </summary>
        public string ContentID
        {
            get { return m_strContentID; }
        }

        /// <summary>
        /// Gets physical file path to the file specified as attachment.
        /// </summary>
		public string FilePath
        {
            get { return m_strFilePath; }
        }
    }
}
