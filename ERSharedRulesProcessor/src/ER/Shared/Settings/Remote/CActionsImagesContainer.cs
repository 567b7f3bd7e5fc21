using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using C2Common.Multimethods;
using ER.Shared.RulesProcessor.Parser;
using ER.Shared.Settings.Actions;

namespace ER.Shared.Settings.Remote
{
	/// <summary>
	/// The pictures that the rules' actions show, carried with the rules from the settings server
	/// to the machines that apply them: the server reads them from its disk (LoadImages), a client
	/// writes them to its own and points the templates at them (StoreImages). Actions are
	/// dispatched on their exact type, so a subclass adds the methods of its own action types. The
	/// method containers are not serialized: the constructors build them.
	/// </summary>
	[Serializable]
	public class CActionsImagesContainer : ISerializable
	{
		/// <summary>
		/// Picture bytes by the full path they were read from on the server.
		/// </summary>
		private Dictionary<string, byte[]> m_images = new Dictionary<string, byte[]>();

		/// <summary>
		/// While storing: the folder written to, and the file written for each picture.
		/// </summary>
		private string m_strStoreFolder;
		private Dictionary<string, string> m_storedFiles;

		protected CMethodsContainer<IRuleActionDesc> m_methodsLoad = new CMethodsContainer<IRuleActionDesc>();
		protected CMethodsContainer<IRuleActionDesc> m_methodsStore = new CMethodsContainer<IRuleActionDesc>();

		public CActionsImagesContainer()
		{
			m_methodsLoad.Add(new CMethodPtr<CRuleActionInsertDisclaimer, IRuleActionDesc>(LoadFromDisk));
			m_methodsStore.Add(new CMethodPtr<CRuleActionInsertDisclaimer, IRuleActionDesc>(StoreToDisk));
		}

		protected CActionsImagesContainer(SerializationInfo info, StreamingContext context)
			: this()
		{
			string[] names = (string[])info.GetValue("Names", typeof(string[]));
			byte[][] images = (byte[][])info.GetValue("Images", typeof(byte[][]));
			for (int i = 0; i < names.Length; i++)
			{
				m_images[names[i]] = images[i];
			}
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Names", new List<string>(m_images.Keys).ToArray());
			info.AddValue("Images", new List<byte[]>(m_images.Values).ToArray());
		}

		/// <summary>
		/// Server side: reads the pictures of every action of every rule.
		/// </summary>
		public void LoadImages(CRuleDescContainer rules)
		{
			foreach (CRuleDesc rule in rules)
			{
				foreach (IRuleActionDesc action in rule.Actions)
				{
					m_methodsLoad.Invoke(action);
				}
			}
		}

		/// <summary>
		/// Client side: writes the pictures into strFolder and points the templates of every action
		/// of every rule at the files written.
		/// </summary>
		public void StoreImages(CRuleDescContainer rules, string strFolder)
		{
			m_strStoreFolder = strFolder;
			m_storedFiles = new Dictionary<string, string>();
			Directory.CreateDirectory(strFolder);

			foreach (CRuleDesc rule in rules)
			{
				foreach (IRuleActionDesc action in rule.Actions)
				{
					m_methodsStore.Invoke(action);
				}
			}
		}

		/// <summary>
		/// Reads the local pictures that the action's HTML templates show.
		/// </summary>
		protected void LoadFromDisk(CRuleActionInsertDisclaimer action)
		{
			foreach (CDisclaimerTemplateDescHtml template in GetHtmlTemplates(action))
			{
				foreach (Match match in CParserHtml.m_regexImage.Matches(template.TemplateText))
				{
					string strPath = GetImagePath(template.TemplateFilePath, match.Groups["src"].Value);
					if (strPath != null && !m_images.ContainsKey(strPath) && File.Exists(strPath))
					{
						m_images.Add(strPath, File.ReadAllBytes(strPath));
					}
				}
			}
		}

		/// <summary>
		/// Writes the pictures that the action's HTML templates show and puts the full paths of the
		/// files written in their sources; sources whose pictures were not loaded stay as they are.
		/// </summary>
		protected void StoreToDisk(CRuleActionInsertDisclaimer action)
		{
			foreach (CDisclaimerTemplateDescHtml template in GetHtmlTemplates(action))
			{
				string strBase = template.TemplateFilePath;
				template.TemplateText = CParserHtml.m_regexImage.Replace(template.TemplateText, delegate(Match match)
				{
					string strPath = GetImagePath(strBase, match.Groups["src"].Value);
					if (strPath == null || !m_images.ContainsKey(strPath))
						return match.Value;
					return match.Groups["pre"].Value + match.Groups["q"].Value + WriteImage(strPath) + match.Groups["q"].Value;
				});
			}
		}

		/// <summary>
		/// Each picture is written once, under its own file name; a second picture of the same name
		/// gets a number after it.
		/// </summary>
		private string WriteImage(string strPath)
		{
			string strFile;
			if (!m_storedFiles.TryGetValue(strPath, out strFile))
			{
				string strName = Path.GetFileNameWithoutExtension(strPath);
				string strExt = Path.GetExtension(strPath);
				strFile = Path.Combine(m_strStoreFolder, strName + strExt);
				for (int i = 1; m_storedFiles.ContainsValue(strFile); i++)
				{
					strFile = Path.Combine(m_strStoreFolder, strName + i + strExt);
				}
				File.WriteAllBytes(strFile, m_images[strPath]);
				m_storedFiles.Add(strPath, strFile);
			}
			return strFile;
		}

		private static CDisclaimerTemplateDescHtml[] GetHtmlTemplates(CRuleActionInsertDisclaimer action)
		{
			CDisclaimerTemplatesHtml templates = action.HtmlTemplates;
			return new CDisclaimerTemplateDescHtml[] { templates.Top, templates.Bottom, templates.Left, templates.Right };
		}

		/// <summary>
		/// The local file a picture's source names, as CParserHtml resolves it against the
		/// template's file (or folder); null for web, data and content-id sources and for a relative
		/// source without a base.
		/// </summary>
		private static string GetImagePath(string strBase, string strSrc)
		{
			string strPath = CParserHtml.GetImagePath(strBase, strSrc);
			return (strPath != null && Path.IsPathRooted(strPath)) ? strPath : null;
		}
	}
}
