/*
 * Stores one QR code's version, scale, size, template and markup, and converts the whole object to
 * a Base64 string and back so it can be kept as a single string value. CQRCodeDataToBlob
 * binary-serializes and encodes it, and CQRCodeDataFromBlob decodes it through a binder that
 * accepts only the CQRCodeData type name. Failures show a message box and return null instead of
 * throwing.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace C2HtmlEditor.UI.QRCode
{
	[Serializable()]
	public class CQRCodeData
	{
		private int m_version;
		private int m_scale;
		private int m_size;
		private string m_strQRCodeTemplate = "";
		private string m_strQRCodeMarkup = "";

		/// <summary>
		/// Version and scale start at 1, size stays 0 until set, and both strings start empty
		/// rather than null.
		/// </summary>
		public CQRCodeData()
		{
			m_version = 1;
			m_scale = 1;
		}

		public int Size
		{
			get 
			{
				return m_size;
			}
			set
			{
				m_size = value;
			}
		}

		public int Version
		{
			get
			{
				return m_version;
			}
			set 
			{
				m_version = value;
			}
		}
		
		public int Scale
		{
			get
			{
				return m_scale;
			}
			set
			{
				m_scale = value;
			}
		}

		public string QRCodeTemplate
		{
			get
			{
				return m_strQRCodeTemplate;
			}
			set
			{
				m_strQRCodeTemplate = value;
			}
		}

		public string QRCodeMarkup
		{
			get
			{
				return m_strQRCodeMarkup;
			}
			set
			{
				m_strQRCodeMarkup = value;
			}
		}

		/// <summary>
		/// A null object gives an empty string, which CQRCodeDataFromBlob turns back into null.
		/// </summary>
		public static string CQRCodeDataToBlob(CQRCodeData data)
		{
			try
			{
				if (data == null)
				{
					return string.Empty;
				}
				MemoryStream ms = new MemoryStream();

				BinaryFormatter bf = new BinaryFormatter();
				bf.Serialize(ms, data);
				return Convert.ToBase64String(ms.ToArray());
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, "Template Editor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return null;
		}
		
		/// <summary>
		/// Bad Base64, a stream that is not a CQRCodeData, and a type the binder rejects all end in
		/// the same warning and a null result.
		/// </summary>
		public static CQRCodeData CQRCodeDataFromBlob(string blob)
		{
			try
			{
				if (string.IsNullOrEmpty(blob))
				{
					return null;
				}
				MemoryStream ms = new MemoryStream(Convert.FromBase64String(blob));
				BinaryFormatter bf = new BinaryFormatter();
				bf.Binder = new QRCodeDataBinder();

				return bf.Deserialize(ms) as CQRCodeData;
				
			}
			catch (Exception)
			{
				MessageBox.Show("You are not allowed to edit this property inline, please use the built-in editor to modify this property.",
					   "Template Editor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return null;
		}

		/// <summary>
		/// Matches on the full type name only and ignores the assembly name; any other name throws,
		/// which stops deserialization.
		/// </summary>
		private sealed class QRCodeDataBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(CQRCodeData).FullName)
				{
					return typeof(CQRCodeData);
				}
				throw new SerializationException("Unexpected type in QR code data.");
			}
		}
	}
}
