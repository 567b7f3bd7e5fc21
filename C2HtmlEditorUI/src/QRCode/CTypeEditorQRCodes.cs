/*
 * Edits a QR code blob string in a modal CDlgInsertQRCode dialog, decoding it to CQRCodeData first
 * and encoding the dialog's data back on OK.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace C2HtmlEditor.UI.QRCode
{
	public class CTypeEditorQRCodes : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override Object EditValue(ITypeDescriptorContext context,
										 IServiceProvider provider,
										 Object value)
		{
			try
			{
				using (CDlgInsertQRCode qrCode = new CDlgInsertQRCode(CQRCodeData.CQRCodeDataFromBlob(value.ToString())))
				{
					// Cancelling keeps the original value.
					if (qrCode.ShowDialog() != DialogResult.OK)
					{
						return value;
					}
					return CQRCodeData.CQRCodeDataToBlob(qrCode.Data);
				}
			}
			catch
			{

			}
			// Reached only after an exception above was swallowed, for example when value is null
			// and ToString throws.
			return base.EditValue(context, provider, value);
		}
	}
}
