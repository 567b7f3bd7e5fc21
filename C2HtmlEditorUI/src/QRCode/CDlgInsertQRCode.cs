using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using TXTextControl;

namespace C2HtmlEditor.UI.QRCode
{
	/// <summary>
	/// Edits a QR code field: the text it encodes and its size, one of the presets below. Data is
	/// the field as given until OK makes a new one from the dialog; Cancel leaves it.
	/// </summary>
	public partial class CDlgInsertQRCode : RadForm
	{
		/// <summary>
		/// The sizes offered, the default first. PhisicalSize is the code's module count
		/// (17 + 4 * Version), OutputSize that times Scale, Characters the most bytes the version
		/// holds at the lowest error correction.
		/// </summary>
		private static readonly CQRCodeSettings[] m_settings =
		{
			new CQRCodeSettings(),
			new CQRCodeSettings(99, 33, 4, 78, 3),
			new CQRCodeSettings(123, 41, 6, 134, 3),
			new CQRCodeSettings(171, 57, 10, 271, 3)
		};

		/// <summary>
		/// Null data (an unreadable blob) shows an empty text and the default size. A stored size
		/// that no preset has also selects the default.
		/// </summary>
		public CDlgInsertQRCode(CQRCodeData data)
		{
			InitializeComponent();

			Data = data;
			foreach (CQRCodeSettings settings in m_settings)
				m_wndSize.Items.Add(new RadComboBoxItem(settings.ToString()));
			m_wndSize.SelectedIndex = 0;
			if (data != null)
			{
				m_wndText.Text = data.QRCodeTemplate;
				m_wndSize.SelectedIndex = Math.Max(0, Array.FindIndex(m_settings, s => s.PhisicalSize == data.Size));
			}
		}

		public CQRCodeData Data { get; private set; }

		/// <summary>
		/// Size takes the preset's PhisicalSize, which the QR field keys its image cache on. The
		/// markup is the text as an RTF document, which the field reads its text from.
		/// </summary>
		private void OnButtonOK_Click(object sender, EventArgs e)
		{
			CQRCodeSettings settings = m_settings[m_wndSize.SelectedIndex];
			string strMarkup;
			using (ServerTextControl control = new ServerTextControl("YOUR_TX_LICENSE_KEY"))
			{
				control.Create();
				control.Text = m_wndText.Text;
				control.Save(out strMarkup, StringStreamType.RichTextFormat);
			}

			Data = new CQRCodeData();
			Data.QRCodeTemplate = m_wndText.Text;
			Data.QRCodeMarkup = strMarkup;
			Data.Size = settings.PhisicalSize;
			Data.Scale = settings.Scale;
			Data.Version = settings.Version;

			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
