/*
 * Keeps a named library of disclaimer templates, each item holding HTML, plain-text and RTF
 * template sets, and saves the whole list to one binary file per product. CLibraryItems guards its
 * list with a single lock object, and Add replaces any item whose display name matches ignoring
 * case. Store and Load build the file path under the common application data folder, then write or
 * read a version object followed by the list. On reading, two binders are used in turn: one for
 * the version object, then CSerializationLegacyBinder, which maps stored type names onto the
 * current template types.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using CSettingsVersion = Common.CSettingsVersion;
using CSerializationLegacyVersionBinder = Common.CSerializationLegacyVersionBinder;
using CDisclaimerTemplatesHtml = ER.Shared.Settings.CDisclaimerTemplatesHtml;
using CDisclaimerTemplatesPureText = ER.Shared.Settings.CDisclaimerTemplatesPureText;
using CDisclaimerTemplatesRTF = ER.Shared.Settings.CDisclaimerTemplatesRTF;


namespace C2HtmlEditor.Settings
{
	/// <summary>
	/// Each item starts with empty template sets for all three formats; the sets have getters only,
	/// so callers fill them in place rather than replacing them.
	/// </summary>
	[Serializable]
	public class CLibraryItem : IComparable<CLibraryItem>, IComparable
	{
		private string					m_strDisplayName;
		private	CDisclaimerTemplatesHtml		m_htmlTemplates			= new CDisclaimerTemplatesHtml();
		private	CDisclaimerTemplatesPureText	m_textTemplates			= new CDisclaimerTemplatesPureText();
		private	CDisclaimerTemplatesRTF			m_rtfTemplates			= new CDisclaimerTemplatesRTF();

		public			CLibraryItem()
		{
		}
		public			CLibraryItem(string strDisplayName)
		{
			m_strDisplayName	= strDisplayName;
		}
		public string									DisplayName
		{
			get	{	return m_strDisplayName;	}
			set	{	m_strDisplayName	= value;	}
		}
		public CDisclaimerTemplatesHtml					HtmlTemplates
		{
			get	{	return m_htmlTemplates;		}
		}
		public CDisclaimerTemplatesPureText				TextTemplates
		{
			get	{	return m_textTemplates;		}
		}
		public CDisclaimerTemplatesRTF					RtfTemplates
		{
			get	{	return m_rtfTemplates;		}
		}
		public int CompareTo(CLibraryItem other)
		{
			return 0;
		}
		public int CompareTo(Object obj)
		{
			return 0;
		}
	};

	[Serializable]
	public class CLibraryItems : IEnumerable<CLibraryItem>
	{
		/// <summary>
		/// Serializes access to m_data in Add, Remove, HasItem, GetItemsNameList and the two file
		/// methods.
		/// </summary>
		private object					m_syncRoot		= new object();
		private		List<CLibraryItem>	m_data			= new List<CLibraryItem>();

		public void Add(CLibraryItem newItem)
		{
			lock (m_syncRoot)
			{
				// Matching ignores case, so adding "Footer" after "footer" removes the old item
				// and appends the new one at the end of the list, leaving one entry under the new
				// spelling.
				CLibraryItem existingItem	= m_data.Find(delegate(CLibraryItem item)
				{
					return (string.Compare(item.DisplayName, newItem.DisplayName, true) == 0);
				});

				if (existingItem != null)
				{
					m_data.Remove(existingItem);
				}

				m_data.Add(newItem);
			}
		}
		public void Remove(CLibraryItem item)
		{
			lock (m_syncRoot)
			{
				// Only the first entry equal to item is removed; nothing happens if it is absent.
				m_data.Remove(item);
			}
		}
		public bool HasItem(string strItemName)
		{
			lock (m_syncRoot)
			{
				// Enumerates through this, which walks m_data; Add and Remove take the same lock,
				// so they can't change the list during the scan.
				foreach (CLibraryItem item in this)
				{
					if (string.Compare(item.DisplayName, strItemName, true) == 0)
					{
						return true;
					}
				}
				return false;
			}
		}
		public void Load(string strProductName)
		{
			// GetConfFilePath creates the product and Library folders as a side effect, so even a
			// load may create directories.
			string strFileName	= GetConfFilePath(strProductName);

			LoadFromFile(strFileName);
		}
		public void Store(string strProductName)
		{
			string strFileName	= GetConfFilePath(strProductName);

			StoreInFile(strFileName);
		}
		public void LoadFromFile(string strFilePath)
		{
			lock (m_syncRoot)
			{
				// A missing or empty file leaves the current list unchanged.
				if (File.Exists(strFilePath))
				{
					using (FileStream stream = new FileStream(strFilePath, FileMode.Open, FileAccess.Read))
					{
						if (stream.Length > 0)
						{
							BinaryFormatter	formatter			= new BinaryFormatter(null, new StreamingContext(StreamingContextStates.File));
							formatter.AssemblyFormat			= FormatterAssemblyStyle.Simple;
							// The version object is read with the version binder and discarded,
							// since its value isn't checked here; reads must follow the write
							// order in StoreInFile, version first and list second.
							formatter.Binder					= new CSerializationLegacyVersionBinder();

							//	read version string
							formatter.Deserialize(stream);

							//	read data
							formatter.Binder					= new CSerializationLegacyBinder();

							// The result replaces m_data entirely rather than merging with it.
							m_data								= formatter.Deserialize(stream) as List<CLibraryItem>;
						}
					}
				}
			}
		}
		public void StoreInFile(string strFilePath)
		{
			lock (m_syncRoot)
			{
				// FileMode.Create truncates an existing file, so each store rewrites the whole
				// library.
				using (FileStream stream = new FileStream(strFilePath, FileMode.Create, FileAccess.ReadWrite))
				{
					//	store version string
					CSettingsVersion	settingsVersion			= new CSettingsVersion(1);
					// Version 1 is written before the list, matching the two reads in
					// LoadFromFile.
					IFormatter			formatter				= new BinaryFormatter(null, new StreamingContext(StreamingContextStates.File));
					formatter.Serialize(stream, settingsVersion);

					//	store data
					formatter.Serialize(stream, m_data);

					stream.Flush();
					stream.Close();
				}
			}
		}
		public string GetConfFilePath(string strProductName)
		{
			//	prepare directory: "%programdata%\%product name%", created if it doesn't exist
			string	strAppDataDir	= Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			// For a product named MyProduct on a typical Windows system this yields
			// C:\ProgramData\MyProduct, and the returned path becomes
			// C:\ProgramData\MyProduct\Library\ExchangeRules.library.
			string	strPath			= Path.Combine(strAppDataDir, strProductName);
			if (!Directory.Exists(strPath))
			{
				try
				{
					Directory.CreateDirectory(strPath);
				}
				catch (Exception ex)
				{
					// A failed creation surfaces as a plain Exception naming the directory, with
					// the original error kept as the inner exception.
					throw new Exception(string.Format("Failed to create directory '{0}'", strPath), ex);
				}
			}

			//	prepare directory: "%programdata%\%product name%\Library", created if it doesn't exist
			strPath	= Path.Combine(strPath, "Library");
			if (!Directory.Exists(strPath))
			{
				try
				{
					Directory.CreateDirectory(strPath);
				}
				catch (Exception ex)
				{
					throw new Exception(string.Format("Failed to create directory '{0}'", strPath), ex);
				}
			}

			//	construct full file path in "%programdata%\%product name%\Library"
			string	strFilePath		= Path.Combine(strPath, "ExchangeRules.library");

			return	strFilePath;
		}
		public List<string> GetItemsNameList()
		{
			lock (m_syncRoot)
			{
				// Builds a separate list of names in list order, so callers can use it after the
				// lock is released.
				List<string> itemsList		= new List<string>();

				foreach (CLibraryItem item in m_data)
				{
					itemsList.Add(item.DisplayName);
				}

				return itemsList;
			}
		}
		#region	IEnumerable<CLibraryItem>	implementation
		public IEnumerator<CLibraryItem>		GetEnumerator()
		{
			// The enumerator reads m_data directly without taking m_syncRoot.
			return ((IEnumerable<CLibraryItem>)m_data).GetEnumerator();
		}
		IEnumerator	IEnumerable.		GetEnumerator()
		{
			return ((IEnumerable)m_data).GetEnumerator();
		}
		#endregion

	};

	/// <summary>
	/// Maps the Settings.Actions type names found in stored files onto the ER.Shared.Settings
	/// template types while LoadFromFile reads the list.
	/// </summary>
	internal class CSerializationLegacyBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type	typeToDeserialize	= null;

			switch (typeName)
			{
				case "Settings.Actions.CDisclaimerTemplatesHtml":
					typeToDeserialize	= typeof(ER.Shared.Settings.CDisclaimerTemplatesHtml);
					break;
				case "Settings.Actions.CDisclaimerTemplatesPureText":
					typeToDeserialize	= typeof(ER.Shared.Settings.CDisclaimerTemplatesPureText);
					break;
				case "Settings.Actions.CDisclaimerTemplatesRTF":
					typeToDeserialize	= typeof(ER.Shared.Settings.CDisclaimerTemplatesRTF);
					break;
				case "C2HtmlEditor.Settings.CLibraryItem":
					typeToDeserialize	= typeof(CLibraryItem);
					break;
				case "Settings.Actions.CDisclaimerTemplateDescHtml":
					typeToDeserialize	= typeof(ER.Shared.Settings.CDisclaimerTemplateDescHtml);
					break;
				case "Settings.Actions.CDisclaimerTemplateDescText":
					typeToDeserialize	= typeof(ER.Shared.Settings.CDisclaimerTemplateDescText);
					break;
				case "Settings.Actions.CDisclaimerTemplateDescRtf":
					typeToDeserialize	= typeof(ER.Shared.Settings.CDisclaimerTemplateDescRtf);
					break;
				default:
					break;
			}

			// A list of all types that the .Net formatter binder class does not know
			if (typeName.IndexOf("System.Collections.Generic.List`1[[C2HtmlEditor.Settings.CLibraryItem") != -1)
			{
				// A generic list's type name embeds its element type's assembly-qualified name, so
				// it is matched by substring rather than exactly; this check runs after the switch
				// and overrides it.
				typeToDeserialize	= typeof(List<CLibraryItem>);
			}
			if (typeToDeserialize == null)
			{
				// Unmapped names fall back to the stored type and assembly names; Type.GetType
				// returns null when the type can't be found, and that null is handed back to the
				// formatter.
				typeToDeserialize	= Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
			}
			return typeToDeserialize;
		}
	};
}
