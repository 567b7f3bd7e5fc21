namespace C2HtmlEditor.UI
{
    partial class CFormInsertTable
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radTabStrip1 = new Telerik.WinControls.UI.RadTabStrip();
            this.m_wndTabGeneral = new Telerik.WinControls.UI.TabItem();
            this.m_wndTabBackground = new Telerik.WinControls.UI.TabItem();
            this.m_wndTitleBarGeneral = new C2TelControls.CCtlTitleBar();
            this.m_wndGradientLabelLayout = new C2TelControls.CCtlGradientLabelPanel();
            this.m_wndLabelRows = new System.Windows.Forms.Label();
            this.m_wndRows = new Telerik.WinControls.UI.RadSpinEditor();
            this.m_wndLabelColumns = new System.Windows.Forms.Label();
            this.m_wndColumns = new Telerik.WinControls.UI.RadSpinEditor();
            this.m_wndLabelAlignment = new System.Windows.Forms.Label();
            this.m_wndAlign = new Telerik.WinControls.UI.RadComboBox();
            this.radComboBoxItem1 = new Telerik.WinControls.UI.RadComboBoxItem();
            this.radComboBoxItem2 = new Telerik.WinControls.UI.RadComboBoxItem();
            this.radComboBoxItem3 = new Telerik.WinControls.UI.RadComboBoxItem();
            this.m_wndLabelCellSpacing = new System.Windows.Forms.Label();
            this.m_wndCellSpacing = new Telerik.WinControls.UI.RadSpinEditor();
            this.m_wndLabelCellPadding = new System.Windows.Forms.Label();
            this.m_wndPadding = new Telerik.WinControls.UI.RadSpinEditor();
            this.m_wndGradientLabelSize = new C2TelControls.CCtlGradientLabelPanel();
            this.m_wndLabelWidth = new System.Windows.Forms.Label();
            this.m_wndWidth = new Telerik.WinControls.UI.RadSpinEditor();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_wndWidthInPercent = new Telerik.WinControls.UI.RadRadioButton();
            this.m_wndWidthInPixels = new Telerik.WinControls.UI.RadRadioButton();
            this.m_wndLabelHeight = new System.Windows.Forms.Label();
            this.m_wndHeight = new Telerik.WinControls.UI.RadSpinEditor();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.m_wndHeightInPercent = new Telerik.WinControls.UI.RadRadioButton();
            this.m_wndHeightInPixels = new Telerik.WinControls.UI.RadRadioButton();
            this.m_wndGradientLabelBorders = new C2TelControls.CCtlGradientLabelPanel();
            this.m_wndLabelSize = new System.Windows.Forms.Label();
            this.m_wndBorderSize = new Telerik.WinControls.UI.RadSpinEditor();
            this.m_wndLabelColor = new System.Windows.Forms.Label();
            this.m_wndBorderColor = new C2TelControls.ControlComboBoxColor();
            this.m_wndTitleBarBackground = new C2TelControls.CCtlTitleBar();
            this.m_wndBackColor = new System.Windows.Forms.Label();
            this.m_wndBackgroundColor = new C2TelControls.ControlComboBoxColor();
            this.m_wndBackgroundPictureSwitch = new Telerik.WinControls.UI.RadCheckBox();
            this.m_wndBackgroundPicturePath = new Telerik.WinControls.UI.RadTextBox();
            this.m_wndBrowseForBackgroundPicture = new Telerik.WinControls.UI.RadButton();
            this.m_wndButtonOk = new Telerik.WinControls.UI.RadButton();
            this.m_wndButtonCancel = new Telerik.WinControls.UI.RadButton();
            this.radButton4 = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.radTabStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndRows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndBorderSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndPadding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndCellSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndAlign)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndButtonOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndButtonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndWidthInPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndWidthInPixels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndHeightInPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndHeightInPixels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndBrowseForBackgroundPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndBackgroundPictureSwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndBackgroundPicturePath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.radPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radTabStrip1
            // 
            this.radTabStrip1.Location = new System.Drawing.Point(12, 12);
            this.radTabStrip1.Name = "radTabStrip1";
            this.radTabStrip1.Size = new System.Drawing.Size(400, 350);
            this.radTabStrip1.TabIndex = 0;
            this.radTabStrip1.ThemeName = "C2Theme4";
            this.radTabStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] {
                this.m_wndTabGeneral,
                this.m_wndTabBackground});
            // 
            // m_wndTabGeneral
            // 
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndTitleBarGeneral);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndGradientLabelLayout);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndLabelRows);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndRows);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndLabelColumns);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndColumns);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndLabelAlignment);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndAlign);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndLabelCellSpacing);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndCellSpacing);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndLabelCellPadding);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndPadding);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndGradientLabelSize);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndLabelWidth);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndWidth);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.panel1);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndLabelHeight);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndHeight);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.radPanel1);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndGradientLabelBorders);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndLabelSize);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndBorderSize);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndLabelColor);
            this.m_wndTabGeneral.ContentPanel.Controls.Add(this.m_wndBorderColor);
            this.m_wndTabGeneral.Text = "General";
            // 
            // m_wndTabBackground
            // 
            this.m_wndTabBackground.ContentPanel.Controls.Add(this.m_wndTitleBarBackground);
            this.m_wndTabBackground.ContentPanel.Controls.Add(this.m_wndBackColor);
            this.m_wndTabBackground.ContentPanel.Controls.Add(this.m_wndBackgroundColor);
            this.m_wndTabBackground.ContentPanel.Controls.Add(this.m_wndBackgroundPictureSwitch);
            this.m_wndTabBackground.ContentPanel.Controls.Add(this.m_wndBackgroundPicturePath);
            this.m_wndTabBackground.ContentPanel.Controls.Add(this.m_wndBrowseForBackgroundPicture);
            this.m_wndTabBackground.Text = "Background";
            // 
            // m_wndTitleBarGeneral
            // 
            this.m_wndTitleBarGeneral.Location = new System.Drawing.Point(0, 0);
            this.m_wndTitleBarGeneral.Name = "m_wndTitleBarGeneral";
            this.m_wndTitleBarGeneral.Size = new System.Drawing.Size(392, 40);
            this.m_wndTitleBarGeneral.TabIndex = 1;
            this.m_wndTitleBarGeneral.Text = "General table properties";
            this.m_wndTitleBarGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // m_wndGradientLabelLayout
            // 
            this.m_wndGradientLabelLayout.Location = new System.Drawing.Point(10, 50);
            this.m_wndGradientLabelLayout.Name = "m_wndGradientLabelLayout";
            this.m_wndGradientLabelLayout.Size = new System.Drawing.Size(372, 20);
            this.m_wndGradientLabelLayout.TabIndex = 2;
            this.m_wndGradientLabelLayout.Text = "Layout";
            // 
            // m_wndLabelRows
            // 
            this.m_wndLabelRows.Location = new System.Drawing.Point(20, 82);
            this.m_wndLabelRows.Name = "m_wndLabelRows";
            this.m_wndLabelRows.Size = new System.Drawing.Size(85, 13);
            this.m_wndLabelRows.TabIndex = 3;
            this.m_wndLabelRows.Text = "Rows:";
            this.m_wndLabelRows.AutoSize = true;
            // 
            // m_wndRows
            // 
            this.m_wndRows.Location = new System.Drawing.Point(110, 80);
            this.m_wndRows.Name = "m_wndRows";
            this.m_wndRows.Size = new System.Drawing.Size(60, 20);
            this.m_wndRows.TabIndex = 4;
            this.m_wndRows.ThemeName = "C2Theme4";
            this.m_wndRows.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.m_wndRows.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_wndRows.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // m_wndLabelColumns
            // 
            this.m_wndLabelColumns.Location = new System.Drawing.Point(200, 82);
            this.m_wndLabelColumns.Name = "m_wndLabelColumns";
            this.m_wndLabelColumns.Size = new System.Drawing.Size(85, 13);
            this.m_wndLabelColumns.TabIndex = 5;
            this.m_wndLabelColumns.Text = "Columns:";
            this.m_wndLabelColumns.AutoSize = true;
            // 
            // m_wndColumns
            // 
            this.m_wndColumns.Location = new System.Drawing.Point(290, 80);
            this.m_wndColumns.Name = "m_wndColumns";
            this.m_wndColumns.Size = new System.Drawing.Size(60, 20);
            this.m_wndColumns.TabIndex = 6;
            this.m_wndColumns.ThemeName = "C2Theme4";
            this.m_wndColumns.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.m_wndColumns.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_wndColumns.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // m_wndLabelAlignment
            // 
            this.m_wndLabelAlignment.Location = new System.Drawing.Point(20, 110);
            this.m_wndLabelAlignment.Name = "m_wndLabelAlignment";
            this.m_wndLabelAlignment.Size = new System.Drawing.Size(85, 13);
            this.m_wndLabelAlignment.TabIndex = 7;
            this.m_wndLabelAlignment.Text = "Alignment:";
            this.m_wndLabelAlignment.AutoSize = true;
            // 
            // m_wndAlign
            // 
            this.m_wndAlign.Location = new System.Drawing.Point(110, 107);
            this.m_wndAlign.Name = "m_wndAlign";
            this.m_wndAlign.Size = new System.Drawing.Size(100, 21);
            this.m_wndAlign.TabIndex = 8;
            this.m_wndAlign.ThemeName = "C2Theme4";
            this.m_wndAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_wndAlign.Items.AddRange(new Telerik.WinControls.RadItem[] {
                this.radComboBoxItem1,
                this.radComboBoxItem2,
                this.radComboBoxItem3});
            this.m_wndAlign.SelectedIndex = 0;
            // 
            // radComboBoxItem1
            // 
            this.radComboBoxItem1.Text = "Left";
            // 
            // radComboBoxItem2
            // 
            this.radComboBoxItem2.Text = "Center";
            // 
            // radComboBoxItem3
            // 
            this.radComboBoxItem3.Text = "Right";
            // 
            // m_wndLabelCellSpacing
            // 
            this.m_wndLabelCellSpacing.Location = new System.Drawing.Point(20, 138);
            this.m_wndLabelCellSpacing.Name = "m_wndLabelCellSpacing";
            this.m_wndLabelCellSpacing.Size = new System.Drawing.Size(85, 13);
            this.m_wndLabelCellSpacing.TabIndex = 9;
            this.m_wndLabelCellSpacing.Text = "Cell spacing:";
            this.m_wndLabelCellSpacing.AutoSize = true;
            // 
            // m_wndCellSpacing
            // 
            this.m_wndCellSpacing.Location = new System.Drawing.Point(110, 136);
            this.m_wndCellSpacing.Name = "m_wndCellSpacing";
            this.m_wndCellSpacing.Size = new System.Drawing.Size(60, 20);
            this.m_wndCellSpacing.TabIndex = 10;
            this.m_wndCellSpacing.ThemeName = "C2Theme4";
            this.m_wndCellSpacing.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.m_wndCellSpacing.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_wndCellSpacing.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // m_wndLabelCellPadding
            // 
            this.m_wndLabelCellPadding.Location = new System.Drawing.Point(200, 138);
            this.m_wndLabelCellPadding.Name = "m_wndLabelCellPadding";
            this.m_wndLabelCellPadding.Size = new System.Drawing.Size(85, 13);
            this.m_wndLabelCellPadding.TabIndex = 11;
            this.m_wndLabelCellPadding.Text = "Cell padding:";
            this.m_wndLabelCellPadding.AutoSize = true;
            // 
            // m_wndPadding
            // 
            this.m_wndPadding.Location = new System.Drawing.Point(290, 136);
            this.m_wndPadding.Name = "m_wndPadding";
            this.m_wndPadding.Size = new System.Drawing.Size(60, 20);
            this.m_wndPadding.TabIndex = 12;
            this.m_wndPadding.ThemeName = "C2Theme4";
            this.m_wndPadding.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.m_wndPadding.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_wndPadding.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // m_wndGradientLabelSize
            // 
            this.m_wndGradientLabelSize.Location = new System.Drawing.Point(10, 168);
            this.m_wndGradientLabelSize.Name = "m_wndGradientLabelSize";
            this.m_wndGradientLabelSize.Size = new System.Drawing.Size(372, 20);
            this.m_wndGradientLabelSize.TabIndex = 13;
            this.m_wndGradientLabelSize.Text = "Size";
            // 
            // m_wndLabelWidth
            // 
            this.m_wndLabelWidth.Location = new System.Drawing.Point(20, 200);
            this.m_wndLabelWidth.Name = "m_wndLabelWidth";
            this.m_wndLabelWidth.Size = new System.Drawing.Size(85, 13);
            this.m_wndLabelWidth.TabIndex = 14;
            this.m_wndLabelWidth.Text = "Width:";
            this.m_wndLabelWidth.AutoSize = true;
            // 
            // m_wndWidth
            // 
            this.m_wndWidth.Location = new System.Drawing.Point(110, 198);
            this.m_wndWidth.Name = "m_wndWidth";
            this.m_wndWidth.Size = new System.Drawing.Size(60, 20);
            this.m_wndWidth.TabIndex = 15;
            this.m_wndWidth.ThemeName = "C2Theme4";
            this.m_wndWidth.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.m_wndWidth.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_wndWidth.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(190, 196);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(190, 24);
            this.panel1.TabIndex = 16;
            this.panel1.Controls.Add(this.m_wndWidthInPercent);
            this.panel1.Controls.Add(this.m_wndWidthInPixels);
            // 
            // m_wndWidthInPercent
            // 
            this.m_wndWidthInPercent.Location = new System.Drawing.Point(0, 2);
            this.m_wndWidthInPercent.Name = "m_wndWidthInPercent";
            this.m_wndWidthInPercent.Size = new System.Drawing.Size(80, 18);
            this.m_wndWidthInPercent.TabIndex = 17;
            this.m_wndWidthInPercent.Text = "percent";
            this.m_wndWidthInPercent.ThemeName = "C2Theme4";
            this.m_wndWidthInPercent.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // m_wndWidthInPixels
            // 
            this.m_wndWidthInPixels.Location = new System.Drawing.Point(90, 2);
            this.m_wndWidthInPixels.Name = "m_wndWidthInPixels";
            this.m_wndWidthInPixels.Size = new System.Drawing.Size(80, 18);
            this.m_wndWidthInPixels.TabIndex = 18;
            this.m_wndWidthInPixels.Text = "pixels";
            this.m_wndWidthInPixels.ThemeName = "C2Theme4";
            // 
            // m_wndLabelHeight
            // 
            this.m_wndLabelHeight.Location = new System.Drawing.Point(20, 228);
            this.m_wndLabelHeight.Name = "m_wndLabelHeight";
            this.m_wndLabelHeight.Size = new System.Drawing.Size(85, 13);
            this.m_wndLabelHeight.TabIndex = 19;
            this.m_wndLabelHeight.Text = "Height:";
            this.m_wndLabelHeight.AutoSize = true;
            // 
            // m_wndHeight
            // 
            this.m_wndHeight.Location = new System.Drawing.Point(110, 226);
            this.m_wndHeight.Name = "m_wndHeight";
            this.m_wndHeight.Size = new System.Drawing.Size(60, 20);
            this.m_wndHeight.TabIndex = 20;
            this.m_wndHeight.ThemeName = "C2Theme4";
            this.m_wndHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.m_wndHeight.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_wndHeight.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // radPanel1
            // 
            this.radPanel1.Location = new System.Drawing.Point(190, 224);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(190, 24);
            this.radPanel1.TabIndex = 21;
            this.radPanel1.ThemeName = "C2Theme4";
            this.radPanel1.Controls.Add(this.m_wndHeightInPercent);
            this.radPanel1.Controls.Add(this.m_wndHeightInPixels);
            // 
            // m_wndHeightInPercent
            // 
            this.m_wndHeightInPercent.Location = new System.Drawing.Point(0, 2);
            this.m_wndHeightInPercent.Name = "m_wndHeightInPercent";
            this.m_wndHeightInPercent.Size = new System.Drawing.Size(80, 18);
            this.m_wndHeightInPercent.TabIndex = 22;
            this.m_wndHeightInPercent.Text = "percent";
            this.m_wndHeightInPercent.ThemeName = "C2Theme4";
            // 
            // m_wndHeightInPixels
            // 
            this.m_wndHeightInPixels.Location = new System.Drawing.Point(90, 2);
            this.m_wndHeightInPixels.Name = "m_wndHeightInPixels";
            this.m_wndHeightInPixels.Size = new System.Drawing.Size(80, 18);
            this.m_wndHeightInPixels.TabIndex = 23;
            this.m_wndHeightInPixels.Text = "pixels";
            this.m_wndHeightInPixels.ThemeName = "C2Theme4";
            this.m_wndHeightInPixels.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // m_wndGradientLabelBorders
            // 
            this.m_wndGradientLabelBorders.Location = new System.Drawing.Point(10, 258);
            this.m_wndGradientLabelBorders.Name = "m_wndGradientLabelBorders";
            this.m_wndGradientLabelBorders.Size = new System.Drawing.Size(372, 20);
            this.m_wndGradientLabelBorders.TabIndex = 24;
            this.m_wndGradientLabelBorders.Text = "Borders";
            // 
            // m_wndLabelSize
            // 
            this.m_wndLabelSize.Location = new System.Drawing.Point(20, 290);
            this.m_wndLabelSize.Name = "m_wndLabelSize";
            this.m_wndLabelSize.Size = new System.Drawing.Size(85, 13);
            this.m_wndLabelSize.TabIndex = 25;
            this.m_wndLabelSize.Text = "Size:";
            this.m_wndLabelSize.AutoSize = true;
            // 
            // m_wndBorderSize
            // 
            this.m_wndBorderSize.Location = new System.Drawing.Point(110, 288);
            this.m_wndBorderSize.Name = "m_wndBorderSize";
            this.m_wndBorderSize.Size = new System.Drawing.Size(60, 20);
            this.m_wndBorderSize.TabIndex = 26;
            this.m_wndBorderSize.ThemeName = "C2Theme4";
            this.m_wndBorderSize.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.m_wndBorderSize.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_wndBorderSize.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // m_wndLabelColor
            // 
            this.m_wndLabelColor.Location = new System.Drawing.Point(200, 290);
            this.m_wndLabelColor.Name = "m_wndLabelColor";
            this.m_wndLabelColor.Size = new System.Drawing.Size(85, 13);
            this.m_wndLabelColor.TabIndex = 27;
            this.m_wndLabelColor.Text = "Color:";
            this.m_wndLabelColor.AutoSize = true;
            // 
            // m_wndBorderColor
            // 
            this.m_wndBorderColor.Location = new System.Drawing.Point(290, 287);
            this.m_wndBorderColor.Name = "m_wndBorderColor";
            this.m_wndBorderColor.Size = new System.Drawing.Size(92, 21);
            this.m_wndBorderColor.TabIndex = 28;
            // 
            // m_wndTitleBarBackground
            // 
            this.m_wndTitleBarBackground.Location = new System.Drawing.Point(0, 0);
            this.m_wndTitleBarBackground.Name = "m_wndTitleBarBackground";
            this.m_wndTitleBarBackground.Size = new System.Drawing.Size(392, 40);
            this.m_wndTitleBarBackground.TabIndex = 29;
            this.m_wndTitleBarBackground.Text = "Table background";
            this.m_wndTitleBarBackground.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // m_wndBackColor
            // 
            this.m_wndBackColor.Location = new System.Drawing.Point(20, 62);
            this.m_wndBackColor.Name = "m_wndBackColor";
            this.m_wndBackColor.Size = new System.Drawing.Size(85, 13);
            this.m_wndBackColor.TabIndex = 30;
            this.m_wndBackColor.Text = "Background color:";
            this.m_wndBackColor.AutoSize = true;
            // 
            // m_wndBackgroundColor
            // 
            this.m_wndBackgroundColor.Location = new System.Drawing.Point(130, 59);
            this.m_wndBackgroundColor.Name = "m_wndBackgroundColor";
            this.m_wndBackgroundColor.Size = new System.Drawing.Size(120, 21);
            this.m_wndBackgroundColor.TabIndex = 31;
            // 
            // m_wndBackgroundPictureSwitch
            // 
            this.m_wndBackgroundPictureSwitch.Location = new System.Drawing.Point(20, 96);
            this.m_wndBackgroundPictureSwitch.Name = "m_wndBackgroundPictureSwitch";
            this.m_wndBackgroundPictureSwitch.Size = new System.Drawing.Size(150, 18);
            this.m_wndBackgroundPictureSwitch.TabIndex = 32;
            this.m_wndBackgroundPictureSwitch.Text = "Background picture";
            this.m_wndBackgroundPictureSwitch.ThemeName = "C2Theme4";
            this.m_wndBackgroundPictureSwitch.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.m_wndBackgroundPicture_ToggleStateChanged);
            // 
            // m_wndBackgroundPicturePath
            // 
            this.m_wndBackgroundPicturePath.Location = new System.Drawing.Point(40, 122);
            this.m_wndBackgroundPicturePath.Name = "m_wndBackgroundPicturePath";
            this.m_wndBackgroundPicturePath.Size = new System.Drawing.Size(250, 20);
            this.m_wndBackgroundPicturePath.TabIndex = 33;
            this.m_wndBackgroundPicturePath.ThemeName = "C2Theme4";
            this.m_wndBackgroundPicturePath.Enabled = false;
            // 
            // m_wndBrowseForBackgroundPicture
            // 
            this.m_wndBrowseForBackgroundPicture.Location = new System.Drawing.Point(298, 120);
            this.m_wndBrowseForBackgroundPicture.Name = "m_wndBrowseForBackgroundPicture";
            this.m_wndBrowseForBackgroundPicture.Size = new System.Drawing.Size(85, 24);
            this.m_wndBrowseForBackgroundPicture.TabIndex = 34;
            this.m_wndBrowseForBackgroundPicture.Text = "Browse...";
            this.m_wndBrowseForBackgroundPicture.ThemeName = "C2Theme4";
            this.m_wndBrowseForBackgroundPicture.Enabled = false;
            this.m_wndBrowseForBackgroundPicture.Click += new System.EventHandler(this.m_wndButtonPicturePath_Click);
            // 
            // m_wndButtonOk
            // 
            this.m_wndButtonOk.Location = new System.Drawing.Point(236, 374);
            this.m_wndButtonOk.Name = "m_wndButtonOk";
            this.m_wndButtonOk.Size = new System.Drawing.Size(85, 24);
            this.m_wndButtonOk.TabIndex = 35;
            this.m_wndButtonOk.Text = "OK";
            this.m_wndButtonOk.ThemeName = "C2Theme4";
            this.m_wndButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndButtonOk.Click += new System.EventHandler(this.m_wndButtonOk_Click);
            // 
            // m_wndButtonCancel
            // 
            this.m_wndButtonCancel.Location = new System.Drawing.Point(327, 374);
            this.m_wndButtonCancel.Name = "m_wndButtonCancel";
            this.m_wndButtonCancel.Size = new System.Drawing.Size(85, 24);
            this.m_wndButtonCancel.TabIndex = 36;
            this.m_wndButtonCancel.Text = "Cancel";
            this.m_wndButtonCancel.ThemeName = "C2Theme4";
            this.m_wndButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // radButton4
            // 
            this.radButton4.Location = new System.Drawing.Point(12, 372);
            this.radButton4.Name = "radButton4";
            this.radButton4.Size = new System.Drawing.Size(35, 28);
            this.radButton4.TabIndex = 37;
            this.radButton4.ThemeName = "C2Theme4";
            this.radButton4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radButton4.Image = global::C2HtmlEditor.UI.Properties.Resources.help35x28;
            this.radButton4.Click += new System.EventHandler(this.OnButtonHelp_Click);
            this.radButton4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radButton4_MouseDown);
            this.radButton4.MouseLeave += new System.EventHandler(this.radButton4_MouseLeave);
            this.radButton4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.radButton4_MouseMove);
            // 
            // CFormInsertTable
            // 
            this.AcceptButton = this.m_wndButtonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_wndButtonCancel;
            this.ClientSize = new System.Drawing.Size(424, 410);
            this.Controls.Add(this.radTabStrip1);
            this.Controls.Add(this.m_wndButtonOk);
            this.Controls.Add(this.m_wndButtonCancel);
            this.Controls.Add(this.radButton4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFormInsertTable";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Insert Table";
            this.ThemeName = "C2Theme4";
            ((System.ComponentModel.ISupportInitialize)(this.radTabStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndRows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndBorderSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndPadding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndCellSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndAlign)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndButtonOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndButtonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndWidthInPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndWidthInPixels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndHeightInPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndHeightInPixels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndBrowseForBackgroundPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndBackgroundPictureSwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndBackgroundPicturePath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
