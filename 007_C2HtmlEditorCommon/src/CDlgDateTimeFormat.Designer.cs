namespace C2HtmlEditor.Common
{
	partial class CDlgDateTimeFormat
	{
		#region Code created by Designer

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#endregion

		private Telerik.WinControls.UI.RadPanel radPanel1;
		private Telerik.WinControls.UI.RadButton m_wndButtonCancel;
		private Telerik.WinControls.UI.RadButton m_wndButtonOK;
		private Telerik.WinControls.UI.RadLabel radLabel1;
		private Telerik.WinControls.UI.RadTextBox m_wndTextCustom;
		private Telerik.WinControls.UI.RadLabel m_wndLabelCustom;
		private Telerik.WinControls.UI.RadButton m_wndButtonHelp;
		private Telerik.WinControls.UI.RadGridView m_wndGridView;
	}
}
