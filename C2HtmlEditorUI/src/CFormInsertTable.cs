/*
 * A modal dialog that collects the settings for a new HTML table: rows, columns, alignment, cell
 * spacing and padding, width and height (each with a percent flag), border size and colour,
 * background colour and an optional background picture. The constructor centres the text of the
 * two tab headers with computed padding and sets a few starting result values. The OK handler then
 * copies every control into the read-only result properties, sets DialogResult to OK and closes
 * the form, so callers should read the properties only after an OK result. The other handlers
 * switch the picture inputs on and off, browse for a picture file and drive the help button.
 */
namespace C2HtmlEditor.UI
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using C2TelControls;
    using C2HtmlEditor.Common;

    using Telerik.WinControls;
    using Telerik.WinControls.UI;
    using Telerik.WinControls.Layouts;
    using Telerik.WinControls.Enumerations;

    public partial class CFormInsertTable : RadForm
    {
        /// <summary>
        /// Supplies the help URL that OnButtonHelp_Click opens; it is stored as given by the
        /// constructor.
        /// </summary>
        private IEditorStartupConfigUrls m_configUrls;

        private System.ComponentModel.IContainer components;
        private RadTabStrip radTabStrip1;
        private TabItem m_wndTabGeneral;
        private RadSpinEditor m_wndRows;
        private RadSpinEditor m_wndColumns;
        private TabItem m_wndTabBackground;
        private RadSpinEditor m_wndBorderSize;
        private RadSpinEditor m_wndHeight;
        private RadSpinEditor m_wndPadding;
        private RadSpinEditor m_wndCellSpacing;
        private RadSpinEditor m_wndWidth;
        private RadComboBox m_wndAlign;
        private RadButton m_wndButtonOk;
        private RadButton m_wndButtonCancel;
        private Label m_wndLabelSize;
        private Label m_wndLabelCellPadding;
        private Label m_wndLabelCellSpacing;
        private Label m_wndLabelHeight;
        private Label m_wndLabelWidth;
        private Label m_wndLabelAlignment;
        private Label m_wndLabelRows;
        private Label m_wndLabelColumns;
        private RadRadioButton m_wndWidthInPercent;
        private RadRadioButton m_wndWidthInPixels;
        private RadComboBoxItem radComboBoxItem1;
        private RadComboBoxItem radComboBoxItem2;
        private RadComboBoxItem radComboBoxItem3;
        private RadRadioButton m_wndHeightInPercent;
        private RadRadioButton m_wndHeightInPixels;
        private ControlComboBoxColor m_wndBorderColor;
        private Label m_wndLabelColor;
        private RadButton m_wndBrowseForBackgroundPicture;
        private RadCheckBox m_wndBackgroundPictureSwitch;
        private RadTextBox m_wndBackgroundPicturePath;
        private ControlComboBoxColor m_wndBackgroundColor;
        private Label m_wndBackColor;
        private Panel panel1;
        private RadButton radButton4;
        private RadPanel radPanel1;
        private CCtlGradientLabelPanel m_wndGradientLabelLayout;
        private CCtlGradientLabelPanel m_wndGradientLabelSize;
        private CCtlGradientLabelPanel m_wndGradientLabelBorders;
        private CCtlTitleBar m_wndTitleBarBackground;
        private CCtlTitleBar m_wndTitleBarGeneral;

        public int Columns { get; private set; }

        public int Rows { get; private set; }

        public string Align { get; private set; }

        public string CellSpacing { get; private set; }

        public string CellPadding { get; private set; }

        /// <summary>
        /// Key is the trimmed width text, Value is true when the percent radio button is on and
        /// false otherwise; TableHeight follows the same pattern.
        /// </summary>
        public KeyValuePair<string, bool> TableWidth { get; private set; }

        public KeyValuePair<string, bool> TableHeight { get; private set; }

        public string BorderSize { get; private set; }

        public Color BorderColor { get; private set; }

        public Color BackgroundColor { get; private set; }

        public string BackgroundPicturePath { get; private set; }

        public CFormInsertTable(IEditorStartupConfigUrls configUrls)
        {
            InitializeComponent();

            m_configUrls = configUrls;

            // Each tab header gets equal left and right padding of offset minus half the width of
            // its third child panel, so header width comes to about twice offset. Example: a panel
            // 30 wide gives 45 - 15 = 30 on each side, 90 in all.
            this.radTabStrip1.ItemsOffset = 15;

            int offset = 45;
            int verticalPadding = 7;

            TabItem genTab = (TabItem)this.radTabStrip1.Items[0];
            ImageAndTextLayoutPanel pnlChildrenG3 = (ImageAndTextLayoutPanel)genTab.Children[2];
            genTab.Padding = new Padding(offset - pnlChildrenG3.Size.Width / 2, verticalPadding, offset - pnlChildrenG3.Size.Width / 2, verticalPadding);

            // The background tab uses a slightly smaller target half-width than the general tab.
            offset = 42;
            verticalPadding = 7;

            TabItem backgTab = (TabItem)this.radTabStrip1.Items[1];
            ImageAndTextLayoutPanel pnlChildrenB3 = (ImageAndTextLayoutPanel)backgTab.Children[2];
            backgTab.Padding = new Padding(offset - pnlChildrenB3.Size.Width / 2, verticalPadding, offset - pnlChildrenB3.Size.Width / 2, verticalPadding);

            // Color.Empty and "2" are what the properties report if OK is never pressed; the other
            // results keep their type defaults.
            BorderColor = Color.Empty;
            BackgroundColor = Color.Empty;
            CellSpacing = "2";
        }

        private void m_wndButtonOk_Click(object sender, EventArgs e)
        {
            // Spinner values are decimals, and the cast drops any fraction.
            Columns = (int)m_wndColumns.Value;
            Rows = (int)m_wndRows.Value;
            Align = this.m_wndAlign.Text.Trim();
            // Spacing, padding, width, height and border size are taken from the controls' text,
            // not their numeric values, so they reach the caller as trimmed strings.
            CellSpacing = this.m_wndCellSpacing.Text.Trim();
            CellPadding = this.m_wndPadding.Text.Trim();
            TableWidth = new KeyValuePair<string, bool>(this.m_wndWidth.Text.Trim(), m_wndWidthInPercent.ToggleState == ToggleState.On);
            TableHeight = new KeyValuePair<string, bool>(this.m_wndHeight.Text.Trim(), m_wndHeightInPercent.ToggleState == ToggleState.On);
            BorderSize = this.m_wndBorderSize.Text.Trim();
            BorderColor = m_wndBorderColor.SelectedColor;
            BackgroundColor = m_wndBackgroundColor.SelectedColor;
            // With the switch off the path is reported as an empty string, even if text remains in
            // the box.
            BackgroundPicturePath = (m_wndBackgroundPictureSwitch.ToggleState == ToggleState.On) ? this.m_wndBackgroundPicturePath.Text.Trim() : "";

            // Setting DialogResult before Close lets ShowDialog return OK to the caller; the
            // cancel path never runs this handler.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        #region Event Handling


        /// <summary>
        /// Cancelling the file dialog returns early and leaves the current path untouched; any
        /// exception is shown in an error message box captioned with the product name.
        /// </summary>
        private void m_wndButtonPicturePath_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog od1 = new OpenFileDialog())
                {
                    od1.DefaultExt = "txt";
                    od1.Filter = "All Picture Files|*.jpg;*.jpeg;*.jpe;*.jfif;*.gif;*.png;*.bmp;*.dib|" +
                                    "JPEG|*.jpg;*.jpeg;*.jpe;*.jfif|" +
                                    "GIF|*.gif|PNG|*.png|" +
                                    "Bitmap|*.bmp;*.dib|All Files|*.*";

                    if (System.Windows.Forms.DialogResult.OK != od1.ShowDialog())
                        return;

                    m_wndBackgroundPicturePath.Text = od1.FileName;
                }
            }
            catch (System.Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, C2HtmlEditor.UI.Properties.Resources.ProductName,
                                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Keeps the path box and browse button usable only while the picture switch is on. Because
        /// it reacts to changes only, their starting state comes from the form's initial setup.
        /// </summary>
        private void m_wndBackgroundPicture_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            bool pic_on = (this.m_wndBackgroundPictureSwitch.ToggleState == ToggleState.On);

            this.m_wndBackgroundPicturePath.Enabled = pic_on;
            this.m_wndBrowseForBackgroundPicture.Enabled = pic_on;
        }

        /// <summary>
        /// The help button uses three images: pressed on mouse down, hover while the mouse moves
        /// over it, and normal once it leaves. A move after a press replaces the pressed image with
        /// the hover one.
        /// </summary>
        private void radButton4_MouseDown(object sender, MouseEventArgs e)
        {
            radButton4.Image = global::C2HtmlEditor.UI.Properties.Resources.help_click35x28;
        }

        private void radButton4_MouseLeave(object sender, System.EventArgs e)
        {
            radButton4.Image = global::C2HtmlEditor.UI.Properties.Resources.help35x28;
        }

        private void radButton4_MouseMove(object sender, MouseEventArgs e)
        {
            radButton4.Image = global::C2HtmlEditor.UI.Properties.Resources.help_hoover35x28;
        }

        /// <summary>
        /// The help URL is started through the shell, and any failure to launch it is silently
        /// ignored.
        /// </summary>
        private void OnButtonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(this.m_configUrls.UrlHelpTemplateEditorInsertTable);
            }
            catch
            {
            }
        }

        #endregion Event Handling

        /// <summary>
        /// Disposes the designer's component container, when there is one, before the base form
        /// releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
