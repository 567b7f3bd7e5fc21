/*
 * Holds the settings server's TCP port, default 5020, and saves it with BinaryFormatter to
 * EmailSignaturesSettingsServer.dat. The file is kept in a product-named folder under the common
 * application data folder. Store writes a version object and then the configuration, and Load
 * reads them back in the same order. The PortNumber setter marks a dirty indicator, and Store
 * clears it once the file is written. The indicator is not serialized, so Load attaches a new one
 * to every instance it returns. A missing or empty file yields a default instance.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using ES.Lib;
using CSettingsSerializationBinder = Common.CSerializationLegacyVersionBinder;

namespace EmailSignatures.SettingsServer.Lib
{
	[Serializable]
	public class CSettingsServerConfiguration : Common.IDirtyIndicatorHost
	{
		#region private properties
		[NonSerialized]
		const int DEFAULT_PORT_NUMBER = 5020;

		/// <summary>
		/// Because this field is not serialized, it is null right after deserialization until Load
		/// assigns an indicator.
		/// </summary>
		[NonSerialized]
		protected Common.CDirtyIndicator m_dirtyIndicator = new Common.CDirtyIndicator();

		private int m_iPortNumber = DEFAULT_PORT_NUMBER;
		#endregion private properties

		#region ctors / dtor
		public CSettingsServerConfiguration()
		{
		}
		#endregion ctors / dtor

		#region public properties
		public int PortNumber
		{
			get
			{
				return m_iPortNumber;
			}
			set
			{
				m_iPortNumber = value;
				// This check keeps the setter usable on an instance whose indicator is still null.
				if (m_dirtyIndicator != null)
				{
					m_dirtyIndicator.IsDirty = true;
				}
			}
		}
		#endregion public properties

		#region Storage
		public static CSettingsServerConfiguration Load()
		{
			CSettingsServerConfiguration setting = new CSettingsServerConfiguration();

			string strConfigurationPath = GetConfFilePath();

			if (File.Exists(strConfigurationPath))
			{
				using (FileStream fsStream = new FileStream(strConfigurationPath, FileMode.Open, FileAccess.Read))
				{
					if (fsStream.Length > 0)
					{
						BinaryFormatter binFormatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.File, null));
						binFormatter.Binder = new CSettingsSerializationBinder();
						// With simple assembly names, the stored types resolve even when the
						// assembly version has changed since the file was written.
						binFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

						//version. not used
						binFormatter.Deserialize(fsStream);

						// The version object must be read first to position the stream at the
						// configuration.
						setting = binFormatter.Deserialize(fsStream) as CSettingsServerConfiguration;
					}
				}
			}

			setting.DirtyIndicator = new Common.CDirtyIndicator();

			return setting;
		}

		public static void Store(CSettingsServerConfiguration config)
		{
			string strConfigurationPath = GetConfFilePath();

			// FileMode.Create truncates an existing file, so each save replaces the previous
			// contents.
			using (FileStream fileStream = new FileStream(strConfigurationPath, FileMode.Create, FileAccess.ReadWrite))
			{
				Common.CSettingsVersion version = new Common.CSettingsVersion(1);

				IFormatter formatter;

				formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.File, null));
				formatter.Binder = new CSettingsSerializationBinder();
				formatter.Serialize(fileStream, version);
				formatter.Serialize(fileStream, config);

				fileStream.Flush();
				fileStream.Close();
			}

			// The dirty flag is cleared only after a write succeeds; if serialization throws, this
			// step is skipped.
			if (config.DirtyIndicator != null)
			{
				config.DirtyIndicator.IsDirty = false;
			}
		}

		/// <summary>
		/// Used by both Load and Store; it creates the folder if needed and wraps a creation
		/// failure in an exception naming the path.
		/// </summary>
		protected static string GetConfFilePath()
		{
			string appData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

			string fileDirPath = Path.Combine(appData, CProductConfig.ProductName);
			if (!Directory.Exists(fileDirPath))
			{
				try
				{
					Directory.CreateDirectory(fileDirPath);
				}
				catch (Exception ex)
				{
					throw new Exception(String.Format("Failed to create directory {0}", fileDirPath), ex);
				}
			}

			string filePath = Path.Combine(fileDirPath, "EmailSignaturesSettingsServer.dat");

			return filePath;
		}

		public Common.CDirtyIndicator DirtyIndicator
		{
			get
			{
				return m_dirtyIndicator;
			}
			set
			{
				m_dirtyIndicator = value;
			}
		}

		#endregion Storage

	}
}
