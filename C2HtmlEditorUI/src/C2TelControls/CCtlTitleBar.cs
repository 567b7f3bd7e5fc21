namespace C2TelControls
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The title band at the top of a dialog page: its Text as a large bold caption on a white
    /// band.
    /// </summary>
    public class CCtlTitleBar : Label
    {
        public CCtlTitleBar()
        {
            AutoSize = false;
            BackColor = Color.White;
            Font = new Font(Control.DefaultFont.FontFamily, 11F, FontStyle.Bold);
            TextAlign = ContentAlignment.MiddleLeft;
            Padding = new Padding(6, 0, 0, 0);
        }
    }
}
