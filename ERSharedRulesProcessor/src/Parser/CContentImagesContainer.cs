/*
 * Collects descriptors of images generated for message content and hands out content IDs that are
 * not already used in the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common;

namespace ER.Shared.RulesProcessor.Parser
{
	public class CContentImagesContainer
	{
		private List<CContentAttachmentDesc> m_listImages = new List<CContentAttachmentDesc>();
		private Random m_randomizer = new Random();

		public CContentImagesContainer()
		{
		}

		public void Add(CContentAttachmentDesc desc)
		{
			m_listImages.Add(desc);
		}

		public void AddItems(IEnumerable<CContentAttachmentDesc> container)
		{
			foreach (CContentAttachmentDesc desc in container)
			{
				m_listImages.Add(desc);
			}
		}

		/// <summary>
		/// Returns the internal list itself, so later additions are visible through the result.
		/// </summary>
		public IEnumerable<CContentAttachmentDesc> GetAllItems()
		{
			return this.m_listImages;
		}

		/// <summary>
		/// If "logo.png" is taken, it tries "logo" plus a random number plus ".png", such as
		/// "logo84211.png", until the name is unused (compared without regard to case). Directory
		/// parts are dropped from retries. The chosen ID is not added; the caller must Add a
		/// descriptor that uses it.
		/// </summary>
		public string MakeContentIdUnique(string strContentId)
		{
			string strContentIdOriginal = Path.GetFileNameWithoutExtension(strContentId);
			string strExt = Path.GetExtension(strContentId);

			string strContentIdTry = strContentId;
			while (HasContentID(strContentIdTry))
			{
				long dNumber = m_randomizer.Next();
				strContentIdTry = (strContentIdOriginal + dNumber.ToString() + strExt);
			}

			return strContentIdTry;
		}

		private bool HasContentID(string strContentID)
		{
			foreach (CContentAttachmentDesc item in m_listImages)
			{
				if (String.Compare(item.ContentID, strContentID, true) == 0)
				{
					return true;
				}
			}

			return false;
		}
	}
}
