/*
 * Drop-down list for an IWindowsFormsEditorService that shows every installed font family and
 * returns the one the user double-clicks. On load, the entry matching the incoming value (ignoring
 * case) is selected and scrolled into view. Result keeps the incoming value until a double-click
 * replaces it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Telerik.WinControls.UI;

namespace C2HtmlEditor.Common
{
	// Font picker dropdown control
	public partial class CCtrlFontPicker : UserControl
	{
		private IWindowsFormsEditorService m_formsService = null;
		private string m_strSelectedValue = null;

		public CCtrlFontPicker(IWindowsFormsEditorService formsService, string strSelectedValue)
		{
			m_formsService = formsService;
			m_strSelectedValue = strSelectedValue;
			InitializeComponent();
		}

		public string Result
		{
			get { return m_strSelectedValue; }
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			RadListDataItem selectedItem = null;
			foreach (FontFamily family in FontFamily.Families)
			{
				RadListDataItem fontItem = new RadListDataItem(family.Name);
				m_wndList.Items.Add(fontItem);

				if (!string.IsNullOrEmpty(m_strSelectedValue) && string.Compare(family.Name, m_strSelectedValue, true) == 0)
				{
					selectedItem = fontItem;
				}
			}
			if (selectedItem != null)
			{
				selectedItem.Selected = true;
				// The scroll is queued through CAsyncCall with the row index; ScrollToCaller uses
				// Invoke so ScrollTo runs on the control's thread.
				C2Common.CAsyncCall<int>.Proceed(ScrollToCaller, selectedItem.RowIndex);
			}
		}

		void ScrollToCaller(int iIndex)
		{
			this.Invoke(new Action<int>(ScrollTo), iIndex);
		}

		void ScrollTo(int iIndex)
		{
			RadListDataItem item = m_wndList.Items[iIndex];
			if (item == null)
				return;

			m_wndList.ScrollToItem(item);
		}

		private void OnItemDoubleClicked(object sender, MouseEventArgs e)
		{
			RadListDataItem item = m_wndList.SelectedItem;
			if (item != null)
			{
				m_strSelectedValue = item.Text;
			}

			// The drop-down closes on any double-click, even with nothing selected.
			m_formsService.CloseDropDown();
		}
	}
}
