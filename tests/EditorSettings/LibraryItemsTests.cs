/*
 * Checks the library item collection in four ways: adding by name, saving to and loading from a
 * file, loading by product name under the common application data folder, and reading files whose
 * serialized type names differ from the current ones. Each test instance owns a temporary file
 * from Path.GetTempFileName, which starts empty and is deleted in Dispose. The Item helper fills
 * one template field in each of the HTML, text and RTF sets, so a round trip can be checked for
 * each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using C2HtmlEditor.Settings;
using Common;
using ER.Shared.Settings;
using Xunit;

namespace Tests.EditorSettings
{
	public class CLibraryItemsTests : IDisposable
	{
		/// <summary>
		/// Created empty when the test class is constructed. xUnit builds a new instance per test,
		/// so each test has its own file.
		/// </summary>
		private string m_strFile = Path.GetTempFileName();

		public void Dispose()
		{
			File.Delete(m_strFile);
		}

		private static CLibraryItem Item(string strName, string strHtml)
		{
			CLibraryItem item = new CLibraryItem(strName);
			item.HtmlTemplates.Bottom.TemplateText = strHtml;
			item.HtmlTemplates.Bottom.Visible = true;
			item.TextTemplates.Top.ParserReadyTemplateText = "text of " + strName;
			item.RtfTemplates.Bottom.TemplateFilePath = "/templates/" + strName;
			return item;
		}

		[Fact]
		public void AddReplacesByNameInAnyCaseAndRemoves()
		{
			CLibraryItems items = new CLibraryItems();
			items.Add(Item("Sales", "<p>1</p>"));
			CLibraryItem support = Item("Support", "<p>2</p>");
			items.Add(support);
			// Adding 'SALES' replaces 'Sales' because names compare without regard to case. The
			// new item goes to the end, after 'Support', and its own name and content are what
			// remain.
			items.Add(Item("SALES", "<p>3</p>"));

			Assert.Equal(new[] { "Support", "SALES" }, items.GetItemsNameList());
			Assert.Equal("<p>3</p>", items.Single(x => x.DisplayName == "SALES").HtmlTemplates.Bottom.TemplateText);
			Assert.True(items.HasItem("sales"));
			// HasItem matches whole names in any case: 'sales' is found, but the prefix 'Sale' is
			// not.
			Assert.False(items.HasItem("Sale"));

			items.Remove(support);
			Assert.Equal(new[] { "SALES" }, items.GetItemsNameList());
		}

		[Fact]
		public void StoreThenLoadKeepsItemsAndTemplates()
		{
			CLibraryItems items = new CLibraryItems();
			items.Add(Item("Sales", "<p>1</p>"));
			// StoreInFile writes the collection, and LoadFromFile reads it back into a fresh
			// collection.
			items.StoreInFile(m_strFile);

			CLibraryItems loaded = new CLibraryItems();
			loaded.LoadFromFile(m_strFile);
			CLibraryItem item = loaded.Single();
			Assert.Equal("Sales", item.DisplayName);
			Assert.Equal("<p>1</p>", item.HtmlTemplates.Bottom.TemplateText);
			Assert.True(item.HtmlTemplates.Bottom.Visible);
			Assert.Equal("text of Sales", item.TextTemplates.Top.ParserReadyTemplateText);
			Assert.Equal("/templates/Sales", item.RtfTemplates.Bottom.TemplateFilePath);
		}

		[Fact]
		public void MissingOrEmptyFileLeavesTheList()
		{
			CLibraryItems items = new CLibraryItems();
			items.Add(Item("Sales", ""));
			// The file is still empty here, and the second path does not exist. Neither load
			// throws or clears the items already held.
			items.LoadFromFile(m_strFile);
			items.LoadFromFile(m_strFile + ".missing");
			Assert.Equal(new[] { "Sales" }, items.GetItemsNameList());
		}

		[Fact]
		public void StoreAndLoadByProductName()
		{
			// A unique product name keeps this test's folder apart from every other.
			string strProduct = "LibraryTests-" + Guid.NewGuid().ToString("N");
			CLibraryItems items = new CLibraryItems();
			try
			{
				items.Add(Item("Sales", "<p>1</p>"));
				items.Store(strProduct);
				// The settings path ends with the product name, then Library, then
				// ExchangeRules.library, under the common application data folder that the finally
				// block removes.
				Assert.EndsWith(Path.Combine(strProduct, "Library", "ExchangeRules.library"), items.GetConfFilePath(strProduct));

				CLibraryItems loaded = new CLibraryItems();
				loaded.Load(strProduct);
				Assert.Equal(new[] { "Sales" }, loaded.GetItemsNameList());
			}
			finally
			{
				// Removes the product folder and everything Store created, even when an assertion
				// fails.
				Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), strProduct), true);
			}
		}

		/// <summary>
		/// Writes the type names an older version wrote.
		/// </summary>
		private class CLegacyNamesBinder : SerializationBinder
		{
			/// <summary>
			/// Maps types in the ER.Shared.Settings namespace into the Settings.Actions namespace,
			/// and maps the item type and its list to names in another assembly. For any other type
			/// both outputs are null, which keeps the formatter's own names.
			/// </summary>
			public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
			{
				assemblyName = "OldEditor, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null";
				typeName = null;
				if (serializedType.Namespace == "ER.Shared.Settings")
					typeName = "Settings.Actions." + serializedType.Name;
				else if (serializedType == typeof(CLibraryItem))
					typeName = "C2HtmlEditor.Settings.CLibraryItem";
				else if (serializedType == typeof(List<CLibraryItem>))
					typeName = "System.Collections.Generic.List`1[[C2HtmlEditor.Settings.CLibraryItem, OldEditor, Version=1.0.0.0]]";
				else
					assemblyName = null;
			}

			public override Type BindToType(string assemblyName, string typeName)
			{
				// Only writing is customized; returning null leaves type resolution to the
				// formatter.
				return null;
			}
		}

		[Fact]
		public void ReadsOlderVersionsTypeNames()
		{
			using (FileStream stream = new FileStream(m_strFile, FileMode.Create))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				// The version header is written with default names because the binder is set only
				// afterwards; only the item list gets the mapped names.
				formatter.Serialize(stream, new CSettingsVersion(1));
				formatter.Binder = new CLegacyNamesBinder();
				formatter.Serialize(stream, new List<CLibraryItem> { Item("Old", "<p>old</p>") });
			}
			// The file really holds a mapped name, so the load below shows that LoadFromFile
			// resolves such names.
			Assert.Contains("Settings.Actions.CDisclaimerTemplateDescHtml", File.ReadAllText(m_strFile));

			CLibraryItems items = new CLibraryItems();
			items.LoadFromFile(m_strFile);
			Assert.Equal("<p>old</p>", items.Single().HtmlTemplates.Bottom.TemplateText);
		}
	}
}
