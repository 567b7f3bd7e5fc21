namespace C2HtmlEditor.UI.QRCode
{
	partial class CDlgInsertQRCode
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_wndLabelText = new Telerik.WinControls.UI.RadLabel();
			this.m_wndText = new Telerik.WinControls.UI.RadTextBox();
			this.m_wndLabelSize = new Telerik.WinControls.UI.RadLabel();
			this.m_wndSize = new Telerik.WinControls.UI.RadComboBox();
			this.m_wndButtonOK = new Telerik.WinControls.UI.RadButton();
			this.m_wndButtonCancel = new Telerik.WinControls.UI.RadButton();
			((System.ComponentModel.ISupportInitialize)(this.m_wndLabelText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndLabelSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndButtonOK)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndButtonCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// m_wndLabelText
			// 
			this.m_wndLabelText.Location = new System.Drawing.Point(12, 12);
			this.m_wndLabelText.Name = "m_wndLabelText";
			this.m_wndLabelText.TabIndex = 0;
			this.m_wndLabelText.Text = "Text of the QR code:";
			this.m_wndLabelText.ThemeName = "C2Theme4";
			// 
			// m_wndText
			// 
			this.m_wndText.Location = new System.Drawing.Point(12, 34);
			this.m_wndText.Multiline = true;
			this.m_wndText.Name = "m_wndText";
			this.m_wndText.Size = new System.Drawing.Size(336, 90);
			this.m_wndText.TabIndex = 1;
			this.m_wndText.ThemeName = "C2Theme4";
			// 
			// m_wndLabelSize
			// 
			this.m_wndLabelSize.Location = new System.Drawing.Point(12, 138);
			this.m_wndLabelSize.Name = "m_wndLabelSize";
			this.m_wndLabelSize.TabIndex = 2;
			this.m_wndLabelSize.Text = "Size:";
			this.m_wndLabelSize.ThemeName = "C2Theme4";
			// 
			// m_wndSize
			// 
			this.m_wndSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_wndSize.Location = new System.Drawing.Point(60, 135);
			this.m_wndSize.Name = "m_wndSize";
			this.m_wndSize.Size = new System.Drawing.Size(200, 21);
			this.m_wndSize.TabIndex = 3;
			this.m_wndSize.ThemeName = "C2Theme4";
			// 
			// m_wndButtonOK
			// 
			this.m_wndButtonOK.Location = new System.Drawing.Point(172, 172);
			this.m_wndButtonOK.Name = "m_wndButtonOK";
			this.m_wndButtonOK.Size = new System.Drawing.Size(85, 24);
			this.m_wndButtonOK.TabIndex = 4;
			this.m_wndButtonOK.Text = "OK";
			this.m_wndButtonOK.ThemeName = "C2Theme4";
			this.m_wndButtonOK.Click += new System.EventHandler(this.OnButtonOK_Click);
			// 
			// m_wndButtonCancel
			// 
			this.m_wndButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_wndButtonCancel.Location = new System.Drawing.Point(263, 172);
			this.m_wndButtonCancel.Name = "m_wndButtonCancel";
			this.m_wndButtonCancel.Size = new System.Drawing.Size(85, 24);
			this.m_wndButtonCancel.TabIndex = 5;
			this.m_wndButtonCancel.Text = "Cancel";
			this.m_wndButtonCancel.ThemeName = "C2Theme4";
			// 
			// CDlgInsertQRCode
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_wndButtonCancel;
			this.ClientSize = new System.Drawing.Size(360, 208);
			this.Controls.Add(this.m_wndLabelText);
			this.Controls.Add(this.m_wndText);
			this.Controls.Add(this.m_wndLabelSize);
			this.Controls.Add(this.m_wndSize);
			this.Controls.Add(this.m_wndButtonOK);
			this.Controls.Add(this.m_wndButtonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CDlgInsertQRCode";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "QR Code";
			this.ThemeName = "C2Theme4";
			((System.ComponentModel.ISupportInitialize)(this.m_wndLabelText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndLabelSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndButtonOK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndButtonCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private Telerik.WinControls.UI.RadLabel m_wndLabelText;
		private Telerik.WinControls.UI.RadTextBox m_wndText;
		private Telerik.WinControls.UI.RadLabel m_wndLabelSize;
		private Telerik.WinControls.UI.RadComboBox m_wndSize;
		private Telerik.WinControls.UI.RadButton m_wndButtonOK;
		private Telerik.WinControls.UI.RadButton m_wndButtonCancel;
	}
}
