/*
 * Drives the insert-table dialog and the QR code editor through their controls, and checks the QR
 * code data blob on its own. The table tests show the dialog modelessly, set each input by name,
 * and read the results back through the dialog's properties after OK or Cancel. The QR code editor
 * shows its dialog modally, so the test hooks Application.Idle, which fires inside the modal loop,
 * to find the open dialog, read it and close it. The results are then decoded from the returned
 * blob, and the stored markup is checked to carry the text.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C2HtmlEditor.UI;
using C2HtmlEditor.UI.QRCode;
using C2TelControls;
using ER.Shared.RulesProcessor.RTF;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Xunit;

namespace Tests.EditorUI
{
	/// <summary>
	/// The insert-table dialog and the QR code editor, shown for real (an X display is needed);
	/// in the dialogs' collection, so no two dialogs run side by side.
	/// </summary>
	[Collection("Dialogs")]
	public class CEditorUITests
	{
		private static T Find<T>(Control parent, string strName) where T : Control
		{
			return (T)parent.Controls.Find(strName, true).Single();
		}

		private static CFormInsertTable ShowTable()
		{
			CFormInsertTable dlg = new CFormInsertTable(null);
			dlg.Show();
			Application.DoEvents();
			return dlg;
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void InsertTableOkGivesTheValuesAndThePictureOnlyWhileSwitchedOn(bool bPicture)
		{
			using (CFormInsertTable dlg = ShowTable())
			{
				RadCheckBox picture = Find<RadCheckBox>(dlg, "m_wndBackgroundPictureSwitch");
				RadTextBox path = Find<RadTextBox>(dlg, "m_wndBackgroundPicturePath");
				RadButton browse = Find<RadButton>(dlg, "m_wndBrowseForBackgroundPicture");
				// The path box and the browse button follow the picture switch: both stay disabled
				// until it is turned on.
				Assert.False(path.Enabled || browse.Enabled);
				picture.ToggleState = ToggleState.On;
				Assert.True(path.Enabled && browse.Enabled);
				// The path is typed with spaces around it, and OK returns it trimmed.
				path.Text = " back.png ";
				// The switch's final state decides the outcome: with it off, BackgroundPicturePath
				// is empty even though text was typed.
				picture.ToggleState = bPicture ? ToggleState.On : ToggleState.Off;
				Assert.Equal(bPicture, path.Enabled && browse.Enabled);

				Find<RadSpinEditor>(dlg, "m_wndRows").Value = 3;
				Find<RadSpinEditor>(dlg, "m_wndColumns").Value = 4;
				// Index 2 of the alignment list reads back as 'Right'.
				Find<RadComboBox>(dlg, "m_wndAlign").SelectedIndex = 2;
				Find<RadSpinEditor>(dlg, "m_wndCellSpacing").Value = 5;
				Find<RadSpinEditor>(dlg, "m_wndWidth").Value = 300;
				Find<RadSpinEditor>(dlg, "m_wndHeight").Value = 20;
				// Height first: were both pairs one radio group, pixels for the width would undo it.
				Find<RadRadioButton>(dlg, "m_wndHeightInPercent").ToggleState = ToggleState.On;
				Find<RadRadioButton>(dlg, "m_wndWidthInPixels").ToggleState = ToggleState.On;
				Find<RadSpinEditor>(dlg, "m_wndBorderSize").Value = 2;
				Find<ControlComboBoxColor>(dlg, "m_wndBorderColor").SelectedColor = Color.Red;
				Find<ControlComboBoxColor>(dlg, "m_wndBackgroundColor").SelectedColor = Color.FromArgb(1, 2, 3);
				Find<RadButton>(dlg, "m_wndButtonOk").PerformClick();

				Assert.Equal(DialogResult.OK, dlg.DialogResult);
				// Rows and Columns come back as numbers, while Align, CellSpacing, CellPadding and
				// BorderSize come back as strings. Padding is never set here and reads '1'.
				Assert.Equal(new object[] { 3, 4, "Right", "5", "1", "2" },
					new object[] { dlg.Rows, dlg.Columns, dlg.Align, dlg.CellSpacing, dlg.CellPadding, dlg.BorderSize });
				// Each size is a value paired with a flag that is true for percent: width 300 in
				// pixels gives 300/False, and height 20 in percent gives 20/True.
				Assert.Equal("300/False 20/True", dlg.TableWidth.Key + "/" + dlg.TableWidth.Value + " " + dlg.TableHeight.Key + "/" + dlg.TableHeight.Value);
				Assert.Equal(Color.Red, dlg.BorderColor);
				// Compared by ToArgb, because Color equality also compares how a color was
				// created, not only its value.
				Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), dlg.BackgroundColor.ToArgb());
				Assert.Equal(bPicture ? "back.png" : "", dlg.BackgroundPicturePath);
			}
		}

		[Fact]
		public void InsertTableCancelLeavesTheDefaults()
		{
			using (CFormInsertTable dlg = ShowTable())
			{
				Find<RadSpinEditor>(dlg, "m_wndRows").Value = 7;
				Find<RadButton>(dlg, "m_wndButtonCancel").PerformClick();
				Assert.Equal(DialogResult.Cancel, dlg.DialogResult);
				// Cancel leaves the properties at their initial values rather than the 7 typed
				// into the rows box: 0 rows, spacing '2', no picture path and an empty border
				// color.
				Assert.Equal(0, dlg.Rows);
				Assert.Equal("2", dlg.CellSpacing);
				Assert.Null(dlg.BackgroundPicturePath);
				Assert.Equal(Color.Empty, dlg.BorderColor);
			}
		}

		/// <summary>
		/// EditValue shows the dialog modally; once it is up, the first idle moment reads what it
		/// shows and closes it by OK (with a new text and the largest size) or Cancel. The dialog
		/// is closed whatever happens, so a failure cannot leave the test waiting.
		/// </summary>
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void QRCodeEditorGivesTheDialogsValuesOrTheValueUnchanged(bool bOk)
		{
			CQRCodeData old = new CQRCodeData();
			old.QRCodeTemplate = "old text";
			old.Size = 33;
			// With OK, the editor starts from a blob holding text and size 33; with Cancel, it
			// starts from an empty string.
			string strValue = bOk ? CQRCodeData.CQRCodeDataToBlob(old) : "";
			string strShown = null;
			int iShownSize = -1;
			EventHandler onIdle = null;
			// Idle fires repeatedly. The handler returns until the dialog is open, then unhooks
			// itself at once so that it acts on the dialog only once.
			onIdle = (sender, e) =>
			{
				CDlgInsertQRCode dlg = Application.OpenForms.OfType<CDlgInsertQRCode>().FirstOrDefault();
				if (dlg == null)
					return;
				Application.Idle -= onIdle;
				try
				{
					RadTextBox text = Find<RadTextBox>(dlg, "m_wndText");
					RadComboBox size = Find<RadComboBox>(dlg, "m_wndSize");
					strShown = text.Text;
					iShownSize = size.SelectedIndex;
					text.Text = "https://example.com/{x}";
					size.SelectedIndex = 3;
					Find<RadButton>(dlg, bOk ? "m_wndButtonOK" : "m_wndButtonCancel").PerformClick();
				}
				finally
				{
					// If no click set a result, for example because a Find threw, Cancel is forced
					// so the modal loop ends and EditValue returns.
					if (dlg.DialogResult == DialogResult.None)
						dlg.DialogResult = DialogResult.Cancel;
				}
			};
			Application.Idle += onIdle;
			// Blocks in the modal dialog until the idle handler closes it. The unhook after it
			// removes the handler if the handler never found the dialog.
			object result = new CTypeEditorQRCodes().EditValue(null, null, strValue);
			Application.Idle -= onIdle;

			Assert.Equal(bOk ? "old text" : "", strShown);
			// Size 33 shows as index 1, and an empty value shows empty text at index 0.
			Assert.Equal(bOk ? 1 : 0, iShownSize);
			if (!bOk)
			{
				// Cancel returns the very value passed in, checked by reference.
				Assert.Same(strValue, result);
				return;
			}
			CQRCodeData data = CQRCodeData.CQRCodeDataFromBlob((string)result);
			// Size index 3 reads back as size 57, with scale 3 and version 10 stored alongside.
			Assert.Equal(new object[] { "https://example.com/{x}", 57, 3, 10 }, new object[] { data.QRCodeTemplate, data.Size, data.Scale, data.Version });
			using (CRtfProcessor rtf = new CRtfProcessor())
			{
				// The markup is RTF whose plain text, without trailing line ends, equals the
				// template.
				rtf.PutRTF(data.QRCodeMarkup);
				Assert.Equal(data.QRCodeTemplate, rtf.GetText().TrimEnd());
			}
		}

		[Fact]
		public void QRCodeDataBlobRoundTripAndSettingsText()
		{
			CQRCodeData data = new CQRCodeData();
			data.QRCodeTemplate = "a \"b\"";
			data.QRCodeMarkup = "{\\rtf1 a}";
			data.Size = 41;
			data.Scale = 3;
			data.Version = 6;
			string strBlob = CQRCodeData.CQRCodeDataToBlob(data);
			// The blob holds neither whitespace nor double quotes, even though the template
			// contains both.
			Assert.DoesNotContain(strBlob, c => char.IsWhiteSpace(c) || c == '"');
			CQRCodeData back = CQRCodeData.CQRCodeDataFromBlob(strBlob);
			Assert.Equal(new object[] { data.QRCodeTemplate, data.QRCodeMarkup, 41, 3, 6 },
				new object[] { back.QRCodeTemplate, back.QRCodeMarkup, back.Size, back.Scale, back.Version });
			// An empty blob decodes to null, and a null object encodes to the empty string.
			Assert.Null(CQRCodeData.CQRCodeDataFromBlob(""));
			Assert.Equal("", CQRCodeData.CQRCodeDataToBlob(null));
		}
	}
}
