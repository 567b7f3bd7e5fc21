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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
			this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
			this.m_wndGridView = new Telerik.WinControls.UI.RadGridView();
			this.m_wndLabelCustom = new Telerik.WinControls.UI.RadLabel();
			this.m_wndTextCustom = new Telerik.WinControls.UI.RadTextBox();
			this.m_wndButtonOK = new Telerik.WinControls.UI.RadButton();
			this.m_wndButtonCancel = new Telerik.WinControls.UI.RadButton();
			this.m_wndButtonHelp = new Telerik.WinControls.UI.RadButton();
			((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
			this.radPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndLabelCustom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndTextCustom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndButtonOK)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndButtonCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndButtonHelp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// radPanel1
			// 
			this.radPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.radPanel1.Controls.Add(this.radLabel1);
			this.radPanel1.Controls.Add(this.m_wndGridView);
			this.radPanel1.Controls.Add(this.m_wndLabelCustom);
			this.radPanel1.Controls.Add(this.m_wndTextCustom);
			this.radPanel1.Location = new System.Drawing.Point(12, 12);
			this.radPanel1.Name = "radPanel1";
			this.radPanel1.Size = new System.Drawing.Size(376, 326);
			this.radPanel1.TabIndex = 0;
			this.radPanel1.ThemeName = "C2Theme4";
			((Telerik.WinControls.Primitives.FillPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(0))).BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			((Telerik.WinControls.Primitives.FillPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(0))).NumberOfColors = 1;
			((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).Width = 2F;
			// 
			// radLabel1
			// 
			this.radLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.radLabel1.Location = new System.Drawing.Point(20, 14);
			this.radLabel1.Name = "radLabel1";
			this.radLabel1.Size = new System.Drawing.Size(223, 18);
			this.radLabel1.TabIndex = 0;
			this.radLabel1.Text = "Select the date/time format of the field";
			this.radLabel1.ThemeName = "C2Theme4";
			// 
			// m_wndGridView
			// 
			this.m_wndGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_wndGridView.Location = new System.Drawing.Point(20, 38);
			// 
			// 
			// 
			this.m_wndGridView.MasterTemplate.AllowAddNewRow = false;
			this.m_wndGridView.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
			gridViewTextBoxColumn1.FieldName = "Format";
			gridViewTextBoxColumn1.HeaderText = "Format";
			gridViewTextBoxColumn2.FieldName = "Today";
			gridViewTextBoxColumn2.HeaderText = "Today's date";
			this.m_wndGridView.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
			this.m_wndGridView.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);
			this.m_wndGridView.Name = "m_wndGridView";
			this.m_wndGridView.ReadOnly = true;
			this.m_wndGridView.Size = new System.Drawing.Size(336, 230);
			this.m_wndGridView.TabIndex = 1;
			this.m_wndGridView.ThemeName = "C2Theme4";
			this.m_wndGridView.SelectionChanged += new System.EventHandler(this.OnGridView_SelectionChanged);
			this.m_wndGridView.DoubleClick += new System.EventHandler(this.OnGridView_DoubleClick);
			// 
			// m_wndLabelCustom
			// 
			this.m_wndLabelCustom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_wndLabelCustom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_wndLabelCustom.Enabled = false;
			this.m_wndLabelCustom.Location = new System.Drawing.Point(20, 290);
			this.m_wndLabelCustom.Name = "m_wndLabelCustom";
			this.m_wndLabelCustom.Size = new System.Drawing.Size(85, 18);
			this.m_wndLabelCustom.TabIndex = 2;
			this.m_wndLabelCustom.Text = "Custom format:";
			this.m_wndLabelCustom.ThemeName = "C2Theme4";
			// 
			// m_wndTextCustom
			// 
			this.m_wndTextCustom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_wndTextCustom.Enabled = false;
			this.m_wndTextCustom.Location = new System.Drawing.Point(111, 288);
			this.m_wndTextCustom.Name = "m_wndTextCustom";
			this.m_wndTextCustom.Size = new System.Drawing.Size(245, 20);
			this.m_wndTextCustom.TabIndex = 3;
			this.m_wndTextCustom.ThemeName = "C2Theme4";
			this.m_wndTextCustom.TextChanged += new System.EventHandler(this.OnTextCustom_TextChanged);
			// 
			// m_wndButtonOK
			// 
			this.m_wndButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_wndButtonOK.Location = new System.Drawing.Point(212, 350);
			this.m_wndButtonOK.Name = "m_wndButtonOK";
			this.m_wndButtonOK.Size = new System.Drawing.Size(85, 24);
			this.m_wndButtonOK.TabIndex = 1;
			this.m_wndButtonOK.Text = "OK";
			this.m_wndButtonOK.ThemeName = "C2Theme4";
			this.m_wndButtonOK.Click += new System.EventHandler(this.OnButtonOK_Click);
			// 
			// m_wndButtonCancel
			// 
			this.m_wndButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_wndButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_wndButtonCancel.Location = new System.Drawing.Point(303, 350);
			this.m_wndButtonCancel.Name = "m_wndButtonCancel";
			this.m_wndButtonCancel.Size = new System.Drawing.Size(85, 24);
			this.m_wndButtonCancel.TabIndex = 2;
			this.m_wndButtonCancel.Text = "Cancel";
			this.m_wndButtonCancel.ThemeName = "C2Theme4";
			// 
			// m_wndButtonHelp
			// 
			this.m_wndButtonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_wndButtonHelp.Image = global::C2HtmlEditor.Common.Properties.Resources.help35x28;
			this.m_wndButtonHelp.Location = new System.Drawing.Point(12, 348);
			this.m_wndButtonHelp.Name = "m_wndButtonHelp";
			this.m_wndButtonHelp.Size = new System.Drawing.Size(35, 28);
			this.m_wndButtonHelp.TabIndex = 3;
			this.m_wndButtonHelp.ThemeName = "C2Theme4";
			this.m_wndButtonHelp.Click += new System.EventHandler(this.OnButtonHelp_Click);
			this.m_wndButtonHelp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonHelp_MouseDown);
			this.m_wndButtonHelp.MouseLeave += new System.EventHandler(this.OnButtonHelp_MouseLeave);
			this.m_wndButtonHelp.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnButtonHelp_MouseMove);
			// 
			// CDlgDateTimeFormat
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_wndButtonCancel;
			this.ClientSize = new System.Drawing.Size(400, 386);
			this.Controls.Add(this.radPanel1);
			this.Controls.Add(this.m_wndButtonOK);
			this.Controls.Add(this.m_wndButtonCancel);
			this.Controls.Add(this.m_wndButtonHelp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CDlgDateTimeFormat";
			// 
			// 
			// 
			this.RootElement.ApplyShapeToControl = true;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Date/Time Format";
			this.ThemeName = "C2Theme4";
			this.Load += new System.EventHandler(this.This_Load);
			((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
			this.radPanel1.ResumeLayout(false);
			this.radPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndLabelCustom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndTextCustom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndButtonOK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndButtonCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_wndButtonHelp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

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
