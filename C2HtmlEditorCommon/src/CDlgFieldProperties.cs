/*
 * Shows whatever object the caller passes in a property grid, inside a fixed dialog whose only
 * action is the Close button.
 */
using System;
using System.Windows.Forms;
using C2Common;

namespace C2HtmlEditor.Common
{
    public partial class CDlgFieldProperties : Telerik.WinControls.UI.RadForm
    {
        public CDlgFieldProperties(object selectedObjectDesc)
        {
            InitializeComponent();
            m_wndPropertyGrid.SelectedObject = selectedObjectDesc;
        }

        private void m_wndCloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
