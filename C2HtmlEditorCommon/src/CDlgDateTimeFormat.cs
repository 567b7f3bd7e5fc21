/*
 * Dialog for picking a .NET date/time format string. The user chooses from a preset list, each
 * entry shown with the current date and time in that format, or types a custom one. The incoming
 * Format selects its row or fills the Custom box. OK writes the chosen string back to Format and
 * closes with DialogResult.OK; it stays disabled while Custom is selected and its text is blank.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace C2HtmlEditor.Common
{
	public partial class CDlgDateTimeFormat : RadForm
	{
		private IEditorStartupConfigUrls m_urls = null;

		public string Format
		{
			get;
			set;
		}

		private String CUSTOM_DATE_TIME_FORMAT_DISPLAYNAME = "Custom";

		public CDlgDateTimeFormat(IEditorStartupConfigUrls urls)
		{
			m_urls = urls;
			InitializeComponent();
		}
		private void This_Load(object sender, EventArgs e)
		{
			try
			{
				AddItemToList("MM/dd/yyyy");
				AddItemToList("dd/MM/yyyy");
                AddItemToList("dd.MM.yyyy");
                AddItemToList("yyyy-MM-dd");
				AddItemToList("dd MMMM yyyy");
				AddItemToList("dd-MM");
				AddItemToList("yy-MM-dd");
				AddItemToList("dd MMM");
				AddItemToList("dd MMM yy");
				AddItemToList("MMM yy");
				AddItemToList("MMMM yy");
				AddItemToList("dd-MM-yy h:m tt");
				AddItemToList("dd-MM-yy HH:mm");
				AddItemToList("dd-MMM-yyyy");

				// Custom is added last, which TrySelectItem relies on when it falls back to the
				// final row; its preview cell stays empty.
				m_wndGridView.MasterTemplate.Rows.Add(new object[] { CUSTOM_DATE_TIME_FORMAT_DISPLAYNAME, String.Empty });

				TrySelectItem();
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Selects the row whose format matches Format, letter case included (mm is minutes, MM
		/// months); otherwise selects the Custom row and puts Format into its text box.
		/// </summary>
		void TrySelectItem()
		{
			foreach (Telerik.WinControls.UI.GridViewRowInfo row in m_wndGridView.Rows)
			{
				string rowFormat = (string)row.Cells[0].Value;
				if (String.Compare(rowFormat, Format, false) == 0)
				{
					m_wndGridView.CurrentRow = row;
					return;
				}
			}

			// If we couldn't find selection in the list, then the next item is assumed to be a user custom one - thus select it.
			m_wndGridView.Rows[m_wndGridView.Rows.Count - 1].IsSelected = true;
			m_wndTextCustom.Text = Format;
		}

		void AddItemToList(string format)
		{
			m_wndGridView.MasterTemplate.Rows.Add(new object[]{format, Convert(format, true)});
		}

		/// <summary>
		/// With toCurrentDate false the format is returned unchanged; with true it formats
		/// DateTime.Now, e.g. dd-MM gives the two-digit day and month joined by a hyphen.
		/// </summary>
		String Convert(String value, bool toCurrentDate)
		{
			if (!toCurrentDate)
				return value;

			return DateTime.Now.ToString(value);
		}



		private void OnButtonOK_Click(object sender, EventArgs e)
		{
			try
			{
                // SelectedRows[0] throws when nothing is selected; the empty catch then leaves the
                // dialog open with Format unchanged.
                string selectedFormat = (string)m_wndGridView.SelectedRows[0].Cells[0].Value;
                if (String.Compare(selectedFormat, CUSTOM_DATE_TIME_FORMAT_DISPLAYNAME, true) == 0)
				{
					// Custom text is trimmed, so leading or trailing spaces never reach Format.
					Format = m_wndTextCustom.Text.Trim();
				}
				else
				{
					Format = selectedFormat;
				}
				// Setting DialogResult on a modal form closes it.
				DialogResult = DialogResult.OK;
			}
			catch
			{
			}
		}
		private void OnButtonHelp_MouseDown(object sender, MouseEventArgs e)
		{
			// These three handlers swap the help button image between pressed, normal and hover
			// states.
			m_wndButtonHelp.Image = Properties.Resources.help_click35x28;
		}
		private void OnButtonHelp_MouseLeave(object sender, EventArgs e)
		{
			m_wndButtonHelp.Image = Properties.Resources.help35x28;
		}
		private void OnButtonHelp_MouseMove(object sender, MouseEventArgs e)
		{
			m_wndButtonHelp.Image = Properties.Resources.help_hoover35x28;
		}
		private void OnButtonHelp_Click(object sender, EventArgs e)
		{
			try
			{
				// Opens the help URL with the system's default handler; any failure is ignored.
				System.Diagnostics.Process.Start(m_urls.UrlDateTimeFormat);
			}
			catch
			{
			}
		}

		private void OnTextCustom_TextChanged(object sender, EventArgs e)
		{
			try
			{
				UpdateControlsState();
			}
			catch
			{
			}
		}

		void UpdateControlsState()
		{
           string selectedFormat = (string)m_wndGridView.SelectedRows[0].Cells[0].Value;
            
           // Equivalent to: not Custom, or Custom with non-blank text; Custom holding only spaces
           // disables OK.
           bool enableOK = ((m_wndTextCustom.Text.Trim().Length > 0) && (String.Compare(selectedFormat, CUSTOM_DATE_TIME_FORMAT_DISPLAYNAME, true) == 0)) || (String.Compare(selectedFormat, CUSTOM_DATE_TIME_FORMAT_DISPLAYNAME, true) != 0);

			 m_wndButtonOK.Enabled = enableOK;
		}
		private void OnGridView_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				// Acts only when exactly one row is selected.
				if (m_wndGridView.SelectedRows.Count != 1)
					return;

				string selectedFormat = (string)m_wndGridView.SelectedRows[0].Cells[0].Value;

				bool isCustom = (String.Compare(selectedFormat, CUSTOM_DATE_TIME_FORMAT_DISPLAYNAME, true) == 0);


				m_wndTextCustom.Enabled = isCustom;
				m_wndLabelCustom.Enabled = isCustom;
				if (isCustom)
				{
					m_wndTextCustom.Focus();
				}
				UpdateControlsState();

			}
			catch
			{
			}
		}
		private void OnGridView_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				// A double-click acts like OK only while OK is enabled, so a blank Custom entry
				// cannot be accepted this way.
				if (!m_wndButtonOK.Enabled)
					return;

				OnButtonOK_Click(sender, e);
			}
			catch
			{
			}
		}
	}
}
