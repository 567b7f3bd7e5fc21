namespace C2HtmlEditor.Common
{
	partial class CCtrlFontPicker
	{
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

		#region Code created by Designer

		private void InitializeComponent()
		{
			this.m_wndList = new Telerik.WinControls.UI.RadListControl();
			((System.ComponentModel.ISupportInitialize)(this.m_wndList)).BeginInit();
			this.SuspendLayout();
			// 
			// m_wndList
			// 
			this.m_wndList.CaseSensitiveSort = true;
			this.m_wndList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_wndList.FilterExpression = null;
			this.m_wndList.Location = new System.Drawing.Point(0, 0);
			this.m_wndList.Name = "m_wndList";
			this.m_wndList.Size = new System.Drawing.Size(234, 296);
			this.m_wndList.TabIndex = 0;
			this.m_wndList.Text = "radListControl1";
			this.m_wndList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnItemDoubleClicked);
			// 
			// CCtrlFontPicker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_wndList);
			this.Name = "CCtrlFontPicker";
			this.Size = new System.Drawing.Size(234, 296);
			((System.ComponentModel.ISupportInitialize)(this.m_wndList)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private Telerik.WinControls.UI.RadListControl m_wndList;
	}
}
