/*
 * Caches QR code images as PNG files keyed by their text, in a QRCodeImage folder inside the
 * product's application-data folder, with an index kept in QRContainer.dat. Create must run first:
 * it builds the paths, loads the index from disk and runs a cleanup. AddQRItem saves a new image
 * file, replaces any entry for the same text and rewrites the whole index file, while GetQRItem
 * returns an entry only if its image file still exists. Cleanup runs at most once per
 * DELETE_TIME_INTERVAL hours, triggered from Create and GetQRItem. AddQRItem and GetQRItem are
 * serialized on m_syncRoot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;

namespace ER.Shared.RulesProcessor.Services
{
    public class CServiceQRImages : Common.IService
    {
        /// <summary>
        /// Used both as the minimum number of hours between cleanups and as the maximum file age a
        /// cleanup keeps.
        /// </summary>
        private const int DELETE_TIME_INTERVAL = 24; // the time intreval in houres

        /// <summary>
        /// Written as the first Int32 of the index file; LoadData ignores a file that starts with
        /// any other value.
        /// </summary>
        private const int DATA_FORMAT_VERSION = 2;

        private object m_syncRoot = new object();

        private string m_strDataFilePath = null;
        private string m_strQRConteinerFilePath = null;
        
        /// <summary>
        /// Starts at DateTime.MinValue, so the first IsTimeToDelete call always runs a cleanup.
        /// </summary>
        private DateTime m_lastDeleteTime = new DateTime();
       
        /// <summary>
        /// Maps QR text to its entry; a second image for the same text replaces the first entry.
        /// </summary>
        private Dictionary<string, CQRItemContainer> m_qrImages = new Dictionary<string, CQRItemContainer>();
        private Common.IServicesContainer m_parentContainer = null;


        public CServiceQRImages()
        {
        }

        /// <summary>
        /// Runs RemoveImages only when at least DELETE_TIME_INTERVAL hours have passed since the
        /// last cleanup. Example: after a cleanup at 10:00, a call at 09:59 the next day sees about
        /// 23.98 hours and returns, while a call at 10:00 runs it.
        /// </summary>
        private void IsTimeToDelete()
        {
            if((DateTime.Now - m_lastDeleteTime).TotalHours < DELETE_TIME_INTERVAL)
            {
                return ;
            }

            RemoveImages(DELETE_TIME_INTERVAL);
        }

        /// <summary>
        /// Removes entries whose file is missing, and deletes files created more than timeInterval
        /// hours ago. The in-memory index shrinks but is not written back here.
        /// </summary>
        private void RemoveImages(int timeInterval)
        {
            // The keys are copied to an array first because removing from a Dictionary while
            // enumerating its Keys would throw.
            string[] keys = new string[m_qrImages.Count];
            m_qrImages.Keys.CopyTo(keys, 0);

            foreach (string key in keys)
            {
                CQRItemContainer item = m_qrImages[key];

                if (!File.Exists(item.ImagePath))
                {
                    m_qrImages.Remove(key);
                    continue;
                }
                FileInfo fileinfo = new FileInfo(item.ImagePath);

                // Age is taken from the file system's creation time, not from the stored
                // CreationTime. Math.Abs makes a creation time more than timeInterval hours in the
                // future count as expired too.
                TimeSpan timeDiff = DateTime.Now - fileinfo.CreationTime;
                if (Math.Abs(timeDiff.TotalHours) > timeInterval)
                {
                    fileinfo.Delete();
                    m_qrImages.Remove(key);
                }
            }

            // Set even when nothing was removed, which restarts the interval.
            m_lastDeleteTime = DateTime.Now;
        }

        /// <summary>
        /// Replaces the in-memory index from the index file. A missing or empty file, or a version
        /// other than DATA_FORMAT_VERSION, leaves the current index untouched. Entries are read in
        /// the layout StoreData writes: a count, then the text, image path and binary creation time
        /// of each entry.
        /// </summary>
        private void LoadData()
        {
            if (File.Exists(m_strQRConteinerFilePath))
            {
                using (FileStream destinationStream = new FileStream(m_strQRConteinerFilePath, FileMode.Open, FileAccess.ReadWrite))
                {
                    if (destinationStream.Length > 0)
                    {
                        try
                        {
                            BinaryReader reader = new BinaryReader(destinationStream);
                            if (reader.ReadInt32() != DATA_FORMAT_VERSION)
                            {
                                return;
                            }

                            int count = reader.ReadInt32();
                            Dictionary<string, CQRItemContainer> qrImages = new Dictionary<string, CQRItemContainer>();
                            for (int index = 0; index < count; index++)
                            {
                                CQRItemContainer item = new CQRItemContainer();
                                item.Text = reader.ReadString();
                                item.ImagePath = reader.ReadString();
                                item.CreationTime = DateTime.FromBinary(reader.ReadInt64());
                                // Entries are gathered in a separate dictionary and swapped in
                                // only after the full loop, so a read failure part way through
                                // never leaves a partial index; the catch resets the index to
                                // empty instead. A later entry with the same text overwrites an
                                // earlier one.
                                qrImages[item.Text] = item;
                            }

                            m_qrImages = qrImages;
                        }
                        catch (Exception)
                        {
                            m_qrImages = new Dictionary<string, CQRItemContainer>();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the whole index file; FileMode.Create discards any earlier content.
        /// </summary>
        private void StoreData()
        {
            using (FileStream destinationStream = new FileStream(m_strQRConteinerFilePath, FileMode.Create, FileAccess.ReadWrite))
            {
                BinaryWriter writer = new BinaryWriter(destinationStream);
                writer.Write(DATA_FORMAT_VERSION);
                writer.Write(m_qrImages.Count);
                foreach (KeyValuePair<string, CQRItemContainer> pair in m_qrImages)
                {
                    writer.Write(pair.Key);
                    // A null path is written as an empty string because BinaryWriter.Write(string)
                    // does not accept null.
                    writer.Write(pair.Value.ImagePath ?? string.Empty);
                    writer.Write(pair.Value.CreationTime.ToBinary());
                }
                writer.Flush();
                destinationStream.Flush();
                destinationStream.Close();
            }
        }

        /// <summary>
        /// Saves the image under a new GUID-based name so every call gets its own file, then
        /// records it and persists the index. Any failure is rethrown with the attempted file name.
        /// If the failure comes from StoreData, the new entry is already in memory.
        /// </summary>
        public CQRItemContainer AddQRItem(string text, Image image)
        {
 	        lock(m_syncRoot)
            {
                string fileNameWithoutExtension = "qrCode- " + Guid.NewGuid();
                string fileNameWithExtension = string.Empty;
                string fileExtension = ".png";

                try
                {
                    fileNameWithExtension = fileNameWithoutExtension + fileExtension;
                    fileNameWithExtension = Path.Combine(m_strDataFilePath, fileNameWithExtension);

                    image.Save(fileNameWithExtension);

                    CQRItemContainer qrItemContainer = new CQRItemContainer();
                    qrItemContainer.Text = text;
                    qrItemContainer.ImagePath = fileNameWithExtension;
                    qrItemContainer.CreationTime = DateTime.Now;
                
                    m_qrImages[text] = qrItemContainer;

                    StoreData();

                    return qrItemContainer;
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format("Failed to save image. File name: {0}.png, File path: {1}", fileNameWithoutExtension, fileNameWithExtension), ex);
                }
            }
        }

        /// <summary>
        /// Returns null for unknown text and also when the entry's file is gone; such an entry
        /// stays in the index until the next cleanup removes it.
        /// </summary>
        public CQRItemContainer GetQRItem(string strText)
        {
            lock (m_syncRoot)
            {
                IsTimeToDelete();

                if (!m_qrImages.ContainsKey(strText))
                {
                    return null;
                }

                CQRItemContainer value = m_qrImages[strText];

                if (!System.IO.File.Exists(value.ImagePath))
                {
                    return null;
                }

                return value;
            }
        }


        #region IService implementation
        /// <summary>
        /// Must be called before the other members, because it sets the folder and index paths. It
        /// throws when the parent container or the common config service is missing or the folder
        /// cannot be created, and it ends by loading the index and running the first cleanup.
        /// </summary>
        public void Create(Common.IServicesContainer parentContainer)
        {
            m_parentContainer = parentContainer;
            if(m_parentContainer == null)
            {
                throw new Exception("Error in CServiceQRImages ctor. Parent container not provided.");
            }

            // Получаем доступ к сервису с общими параметрами
            Common.IServiceCommonConfig serviceConfig = m_parentContainer.FindService<Common.IServiceCommonConfig>();
            if (serviceConfig == null)
            {
                throw new Exception("Error in CServiceQRImages ctor. Common config service not found.");
            }

            string strApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            string strFirstFolder = Path.Combine(strApplicationData, serviceConfig.ProductName);
            string strSecondFolder = Path.Combine(strFirstFolder, "QRCodeImage");
            
            if(!Directory.Exists(strSecondFolder))
            {
                try
                {
                    Directory.CreateDirectory(strSecondFolder);
                }
                catch (Exception ex)
                {
                    throw new Exception(String.Format("Failed to create directory '{0}'.", strSecondFolder), ex);
                }
            }

            m_strDataFilePath = strSecondFolder;

            m_strQRConteinerFilePath = Path.Combine(m_strDataFilePath, "QRContainer.dat");
            LoadData();
            IsTimeToDelete();
        }

        public void Reset()
        {
        }

        public bool KillAfterSettingsChange
        {
            get { return false; }
        }

        #endregion
    }
}
