/*
 * Saves and loads licensing info as a binary-serialized file in a product-named folder under the
 * common application data folder. Store writes a CSettingsVersion header and then the data, and
 * Load reads them back in that order. When the file is missing or empty, Load returns a new
 * instance in the demo state.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.IO;

namespace Common
{
	[Serializable]
	public class CLicensingInfo
	{
		/// <summary>
		/// Defaults to true, so an instance from the fallback path in Load reports demo mode.
		/// </summary>
		private bool m_bIsDemoVersion = true;
		protected bool IsDemoVersion
		{
			get { return m_bIsDemoVersion; }
			set { m_bIsDemoVersion = value; }
		}

		/// <summary>
		/// Performs loading legacy settings
		/// </summary>
		/// <returns></returns>
		public static CLicensingInfo Load(string strProductName)
		{
			CLicensingInfo licensingData = new CLicensingInfo();
			string strConfFile = GetConfFilePath(strProductName);

			if(File.Exists(strConfFile) == true)
			{
				using(FileStream reader = new FileStream(strConfFile, FileMode.Open, FileAccess.Read))
				{
					if(reader.Length > 0)
					{
						//Create a Formatter object
						BinaryFormatter r = new BinaryFormatter();
						r.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
						// With this binder, any type other than the two expected ones makes Load
						// throw.
						r.Binder = new CLicensingInfoBinder();

						//Deserialize data
						r.Deserialize(reader);
						// The first Deserialize reads the version header and discards it; this
						// read gets the data, and null if the cast fails.
						licensingData = r.Deserialize(reader) as CLicensingInfo;
					}
				}
			}

			return licensingData;
		}
		
		/// <summary>
		/// Saves current settings to the file.
		/// </summary>
		public static void Store(
			CLicensingInfo data,
			string strProductName)
		{
			string strConfFile = GetConfFilePath(strProductName);

			//create a stream object
			using(FileStream writer = new FileStream(strConfFile, 
				FileMode.Create, FileAccess.ReadWrite))
			{
				CSettingsVersion versionInfo = new CSettingsVersion(1);
				//Construct a BinaryFormatter
				IFormatter s = new BinaryFormatter();
				s.Serialize(writer,versionInfo);
			
				//Serialize data
				s.Serialize(writer, data);	
				writer.Flush();
				writer.Close();
			}
		}

		/// <summary>
		/// Retreives configuration file path.
		/// </summary>
		/// <returns></returns>
		protected static string GetConfFilePath(string strProductName)
		{
            string sAppPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			sAppPath = Path.Combine(sAppPath, strProductName);

			// Both Load and Store create the product folder when it is missing, even if no file is
			// read.
			if (!Directory.Exists(sAppPath))
				Directory.CreateDirectory(sAppPath);
			
			string strRetFilePath = Path.Combine(sAppPath, "ExchangeRulesLicensingInfo.dat");
			return strRetFilePath;
		}

		/// <summary>
		/// Restricts deserialization of the licensing file to the expected types.
		/// </summary>
		private sealed class CLicensingInfoBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(CSettingsVersion).FullName)
					return typeof(CSettingsVersion);
				if (typeName == typeof(CLicensingInfo).FullName)
					return typeof(CLicensingInfo);

				// This exception stops deserialization, and Load does not catch it.
				throw new SerializationException(
					string.Format("Unexpected type '{0}' in licensing data.", typeName));
			}
		}
	};
}
