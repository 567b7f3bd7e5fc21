/*
 * Holds one QR code preset: output and physical size, version, character count and scale, with a
 * short text label from ToString.
 */
using System;

namespace C2HtmlEditor.UI.QRCode
{
	public class CQRCodeSettings
	{
		private int m_outputSize;
		private int m_phisicalSize;
		private int m_scale;
		private int m_version;
		private int m_characters;


		/// <summary>
		/// The defaults are a 50 px output, physical size 25, version 2, 32 characters and scale 2.
		/// </summary>
		public CQRCodeSettings()
		{
			m_outputSize = 50;
			m_phisicalSize = 25;
			m_version = 2;
			m_characters = 32;
			m_scale = 2;
		}

		public CQRCodeSettings(int outputSize, int phisicalSize, int version, int characters, int scale)
		{
			m_outputSize = outputSize;
			m_phisicalSize = phisicalSize;
			m_version = version;
			m_characters = characters;
			m_scale = scale;
		}


		public int OutputSize
		{
			get
			{
				return m_outputSize;
			}
			set
			{
				m_outputSize = value;
			}
		}

		public int PhisicalSize
		{
			get
			{
				return m_phisicalSize;
			}
			set
			{
				m_phisicalSize = value;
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
		public int Characters
		{

			get
			{
				return m_characters;
			}
			set
			{
				m_characters = value;
			}
		}

		/// <summary>
		/// Output size is used as both width and height, so the defaults give "50x50 px - 32
		/// chars".
		/// </summary>
		public override string ToString()
		{
			return  m_outputSize + "x" + m_outputSize + " px - " + m_characters + " chars";
		}
	}
}
