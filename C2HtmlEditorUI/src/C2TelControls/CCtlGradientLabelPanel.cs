/*
 * Paints its own caption: OnPaint lays a horizontal gradient over the whole client area and then
 * draws the text on top, and the style flags and text-change override keep that painting current.
 */
namespace C2TelControls
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// A section caption: its Text in bold over a gradient from light blue on the left to white
    /// on the right.
    /// </summary>
    public class CCtlGradientLabelPanel : Panel
    {
        private static readonly Color m_colorBegin = Color.FromArgb(200, 215, 235);

        public CCtlGradientLabelPanel()
        {
            // ResizeRedraw repaints the whole area on every resize, because the gradient stretches
            // with the width.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            // Forces a repaint so the new Text shows at once.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A gradient brush cannot be built on a zero-size rectangle, so the fill is skipped
            // then.
            if (Width > 0 && Height > 0)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, m_colorBegin, Color.White, LinearGradientMode.Horizontal))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            // A bold copy of the control's Font is made on each paint and disposed; long captions
            // end in an ellipsis.
            using (Font font = new Font(Font, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, Text, font, ClientRectangle, ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            base.OnPaint(e);
        }
    }
}
