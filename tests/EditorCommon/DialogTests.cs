/*
 * Exercises the date/time format dialog, the field properties dialog and the font picker by
 * showing them as real forms. Application.DoEvents pumps the message loop so layout and handlers
 * run, Find then locates child controls by name, and the test drives them as a user would. Mouse
 * reaches the protected mouse handlers of Control through reflection, since no public method
 * raises those events. CUrls and CEditorService are minimal implementations of the interfaces the
 * dialogs require: every URL is null, and the service only records that CloseDropDown was called.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C2HtmlEditor.Common;
using C2HtmlEditor.Common.Objects;
using Telerik.WinControls.UI;
using Xunit;

namespace Tests.EditorCommon
{
	/// <summary>
	/// The dialogs, shown for real (an X display is needed) and driven through their controls;
	/// in the dialogs' collection, so no two dialogs run side by side.
	/// </summary>
	[Collection("Dialogs")]
	public class CDialogsTests
	{
		/// <summary>
		/// Answers null for every URL the date/time dialog may ask for.
		/// </summary>
		private class CUrls : IEditorStartupConfigUrls
		{
			public string UrlDateTimeFormat { get { return null; } }
			public string UrlHelpTemplateEditorLibraryRenameItem { get { return null; } }
			public string UrlHelpTemplateEditorInsertHyperlink { get { return null; } }
			public string UrlHelpTemplateEditorInsertPicture { get { return null; } }
			public string UrlHelpTemplateEditorInsertTable { get { return null; } }
			public string UrlHelpTemplateEditorInsertQRCodeImage { get { return null; } }
			public string UrlHelpTemplateEditorConvert { get { return null; } }
			public string UrlADPhotosWithSTS { get { return null; } }
			public string UrlCalneLiaWithProductSTS { get { return null; } }
		}

		private class CEditorService : IWindowsFormsEditorService
		{
			/// <summary>
			/// Set by CloseDropDown; the font picker test reads it to confirm that a double-click
			/// closes the drop-down.
			/// </summary>
			public bool m_bClosed;
			public void CloseDropDown() { m_bClosed = true; }
			public void DropDownControl(Control control) { }
			public DialogResult ShowDialog(Form dialog) { return dialog.ShowDialog(); }
		}

		private static T Find<T>(Control parent, string strName) where T : Control
		{
			// Searches the whole control tree (the true argument), and Single throws unless
			// exactly one control has that name, so a renamed or duplicated control fails the test
			// here.
			return (T)parent.Controls.Find(strName, true).Single();
		}

		/// <summary>
		/// Raises a mouse event (OnMouseMove, ...) as the window system would.
		/// </summary>
		private static void Mouse(Control control, string strHandler)
		{
			// Looks up the protected instance method by name on Control and invokes it with a
			// left-button event: two clicks, at point (1, 1), zero wheel delta. A misspelt handler
			// name gives a null MethodInfo, and the call throws.
			typeof(Control).GetMethod(strHandler, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0) });
		}

		private static CDlgDateTimeFormat ShowDateTime(string strFormat)
		{
			CDlgDateTimeFormat dlg = new CDlgDateTimeFormat(new CUrls());
			// Format is set before Show, so the shown dialog already reflects it.
			dlg.Format = strFormat;
			dlg.Show();
			// Pumps pending messages so the shown form finishes loading before the test inspects
			// its grid.
			Application.DoEvents();
			return dlg;
		}

		[Fact]
		public void DateTimeFormatPresetRowGivesItsFormat()
		{
			using (CDlgDateTimeFormat dlg = ShowDateTime("dd.MM.yyyy"))
			{
				RadGridView grid = Find<RadGridView>(dlg, "m_wndGridView");
				// The grid has 15 rows. Row 5 holds a format and a sample of the current time
				// rendered with it. The preset given to ShowDateTime is the selected row, so the
				// custom text box stays disabled.
				Assert.Equal(15, grid.Rows.Count);
				Assert.Equal(new object[] { "dd-MM", DateTime.Now.ToString("dd-MM") }, grid.Rows[5].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
				Assert.Equal("dd.MM.yyyy", grid.SelectedRows[0].Cells[0].Value);
				Assert.False(Find<RadTextBox>(dlg, "m_wndTextCustom").Enabled);

				// Choosing a preset row and pressing OK makes that row's format the dialog's
				// result.
				grid.Rows[5].IsSelected = true;
				Find<RadButton>(dlg, "m_wndButtonOK").PerformClick();
				Assert.Equal(DialogResult.OK, dlg.DialogResult);
				Assert.Equal("dd-MM", dlg.Format);

				RadButton help = Find<RadButton>(dlg, "m_wndButtonHelp");
				Image normal = help.Image;
				// The help button image is 35 by 28; moving the mouse over it swaps in a different
				// Image object, which NotSame checks by reference.
				Assert.Equal(new Size(35, 28), normal.Size);
				Mouse(help, "OnMouseMove");
				Assert.NotSame(normal, help.Image);
			}
		}

		[Fact]
		public void DateTimeFormatCustomGivesItsTrimmedTextAndNeedsOne()
		{
			using (CDlgDateTimeFormat dlg = ShowDateTime("dd.mm.yyyy"))
			{
				RadGridView grid = Find<RadGridView>(dlg, "m_wndGridView");
				RadTextBox custom = Find<RadTextBox>(dlg, "m_wndTextCustom");
				RadButton ok = Find<RadButton>(dlg, "m_wndButtonOK");
				// Here the given format matches no preset, so the Custom row is selected and the
				// format goes into the enabled text box.
				Assert.Equal("Custom", grid.SelectedRows[0].Cells[0].Value);
				Assert.Equal("dd.mm.yyyy", custom.Text);
				Assert.True(custom.Enabled);

				// Whitespace-only custom text disables OK. Selecting row 0 re-enables it, and
				// selecting row 14 disables it again.
				custom.Text = "  ";
				Assert.False(ok.Enabled);
				grid.Rows[0].IsSelected = true;
				Assert.True(ok.Enabled);
				grid.Rows[14].IsSelected = true;
				Assert.False(ok.Enabled);

				custom.Text = " MMM d ";
				Assert.True(ok.Enabled);
				// The result is the custom text trimmed: ' MMM d ' becomes 'MMM d'.
				ok.PerformClick();
				Assert.Equal(DialogResult.OK, dlg.DialogResult);
				Assert.Equal("MMM d", dlg.Format);
			}
		}

		[Fact]
		public void FieldPropertiesShowsTheObjectAndCloses()
		{
			CObjectDescRtOpenTag tag = new CObjectDescRtOpenTag();
			using (CDlgFieldProperties dlg = new CDlgFieldProperties(tag))
			{
				dlg.Show();
				Application.DoEvents();
				// The property grid shows the very object passed to the constructor, which Same
				// checks by reference.
				Assert.Same(tag, Find<PropertyGrid>(dlg, "m_wndPropertyGrid").SelectedObject);

				Find<RadButton>(dlg, "m_wndCloseButton").PerformClick();
				// DoEvents lets the close take effect before Visible is read.
				Application.DoEvents();
				Assert.False(dlg.Visible);
			}
		}

		[Fact]
		public void FontPickerListsFamiliesSelectsTheGivenOneAndReturnsTheDoubleClickedOne()
		{
			FontFamily[] families = FontFamily.Families;
			// The last installed family is passed upper-cased, so the picker has to match family
			// names without regard to case in order to select it.
			string strLast = families[families.Length - 1].Name;
			CEditorService service = new CEditorService();
			using (Form host = new Form())
			{
				// The picker is hosted in a plain form so that it gets a window handle when the
				// form is shown.
				CCtrlFontPicker picker = new CCtrlFontPicker(service, strLast.ToUpper());
				host.Controls.Add(picker);
				host.Show();
				Application.DoEvents();

				RadListControl list = Find<RadListControl>(picker, "m_wndList");
				// The list shows every installed family, in the order FontFamily.Families returns.
				Assert.Equal(families.Select(f => f.Name), list.Items.Select(i => i.Text));
				Assert.Equal(strLast, list.SelectedItem.Text);

				list.Items[0].Selected = true;
				// A double-click commits the selected item: the picker calls CloseDropDown on the
				// service and exposes the family name as Result.
				Mouse(list, "OnMouseDoubleClick");
				Assert.True(service.m_bClosed);
				Assert.Equal(families[0].Name, picker.Result);

				// Lets the deferred scroll to the selected item run before the list goes.
				for (int i = 0; i < 20; i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(10);
				}
			}
		}
	}
}
