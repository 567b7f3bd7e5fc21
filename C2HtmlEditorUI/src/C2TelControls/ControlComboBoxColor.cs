namespace C2TelControls
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A drop-down list of colours, each shown as a swatch with its name. The first entry, "None",
    /// is Color.Empty; the HTML basic colours follow.
    /// </summary>
    public class ControlComboBoxColor : ComboBox
    {
        private static readonly Color[] m_colors =
        {
            Color.Empty, Color.Black, Color.White, Color.Gray, Color.Silver, Color.Red, Color.Maroon, Color.Yellow, Color.Olive,
            Color.Lime, Color.Green, Color.Aqua, Color.Teal, Color.Blue, Color.Navy, Color.Fuchsia, Color.Purple
        };

        public ControlComboBoxColor()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            foreach (Color color in m_colors)
                Items.Add(color);
            SelectedIndex = 0;
        }

        /// <summary>
        /// The chosen colour, Color.Empty for "None". Setting a colour that is not listed adds it
        /// to the list; colours are matched by their ARGB value.
        /// </summary>
        public Color SelectedColor
        {
            get { return SelectedItem is Color ? (Color)SelectedItem : Color.Empty; }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    Color color = (Color)Items[i];
                    if (color.IsEmpty == value.IsEmpty && color.ToArgb() == value.ToArgb())
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                SelectedIndex = Items.Add(value);
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                Color color = (Color)Items[e.Index];
                Rectangle swatch = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, 20, e.Bounds.Height - 5);
                if (!color.IsEmpty)
                {
                    using (SolidBrush brush = new SolidBrush(color))
                        e.Graphics.FillRectangle(brush, swatch);
                }
                e.Graphics.DrawRectangle(Pens.Gray, swatch);
                TextRenderer.DrawText(e.Graphics, color.IsEmpty ? "None" : color.Name, e.Font,
                    new Point(swatch.Right + 4, e.Bounds.Top + 1), e.ForeColor);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
