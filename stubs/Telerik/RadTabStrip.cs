// Stand-in for the Telerik UI for WinForms tab strip and combo box (RadTabStrip, TabItem,
// RadComboBox, RadComboBoxItem), with only the members this project calls. The controls are a
// TabControl and a ComboBox; their items are elements shown through those controls.
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
	/// <summary>
	/// A tab control whose Items are TabItem elements; each added TabItem shows its ContentPanel
	/// as a tab page. ItemsOffset is kept as a value: the tabs start at the strip's left edge.
	/// </summary>
	public class RadTabStrip : TabControl, ISupportInitialize
	{
		private RadItemCollection m_items;

		public RadTabStrip()
		{
			m_items = new RadItemCollection(
				(iIndex, item) => TabPages.Insert(iIndex, ((TabItem)item).ContentPanel),
				iIndex => TabPages.RemoveAt(iIndex));
		}

		public RadItemCollection Items
		{
			get { return m_items; }
		}

		public int ItemsOffset { get; set; }

		public string ThemeName { get; set; }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>
	/// One tab: its caption, its fill (child 0), border (child 1) and image-and-text layout
	/// (child 2), and the page that hosts its controls (ContentPanel.Controls.Add). Padding is
	/// kept as a value: the tab control sizes its captions itself.
	/// </summary>
	public class TabItem : RadItem
	{
		private TabPage m_contentPanel = new TabPage();

		public TabItem() : base(new FillPrimitive(), new BorderPrimitive(), new ImageAndTextLayoutPanel())
		{
		}

		public TabPage ContentPanel
		{
			get { return m_contentPanel; }
		}

		protected override void OnTextChanged()
		{
			m_contentPanel.Text = Text;
		}
	}

	/// <summary>
	/// A combo box whose Items are RadComboBoxItem elements, shown by their Text.
	/// </summary>
	public class RadComboBox : ComboBox, ISupportInitialize
	{
		private RadItemCollection m_items;

		public RadComboBox()
		{
			m_items = new RadItemCollection(
				(iIndex, item) =>
				{
					((RadComboBoxItem)item).Owner = this;
					base.Items.Insert(iIndex, item);
				},
				iIndex => base.Items.RemoveAt(iIndex));
		}

		public new RadItemCollection Items
		{
			get { return m_items; }
		}

		/// <summary>
		/// Shows an item's new caption.
		/// </summary>
		internal void RefreshItemText(RadComboBoxItem item)
		{
			int iIndex = base.Items.IndexOf(item);
			if (iIndex >= 0)
				base.Items[iIndex] = item;
		}

		public string ThemeName { get; set; }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class RadComboBoxItem : RadItem
	{
		public RadComboBoxItem()
		{
		}

		public RadComboBoxItem(string strText)
		{
			Text = strText;
		}

		internal RadComboBox Owner { get; set; }

		protected override void OnTextChanged()
		{
			if (Owner != null)
				Owner.RefreshItemText(this);
		}
	}
}
