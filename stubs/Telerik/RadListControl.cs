// Stand-in for the Telerik UI for WinForms list (RadListControl), with only the members this
// project calls. It is a ListBox whose entries are RadListDataItem objects.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
	/// <summary>
	/// A list of text items. CaseSensitiveSort and FilterExpression are kept as values: the
	/// stand-in shows the items in the order they were added, unfiltered.
	/// </summary>
	public class RadListControl : ListBox, ISupportInitialize
	{
		private RadListDataItemCollection m_items;

		public RadListControl()
		{
			m_items = new RadListDataItemCollection(this);
		}

		public new RadListDataItemCollection Items
		{
			get { return m_items; }
		}

		internal ObjectCollection ListItems
		{
			get { return base.Items; }
		}

		public new RadListDataItem SelectedItem
		{
			get { return base.SelectedItem as RadListDataItem; }
		}

		public bool CaseSensitiveSort { get; set; }

		public string FilterExpression { get; set; }

		/// <summary>
		/// Scrolls the list so that the item is the top visible one.
		/// </summary>
		public void ScrollToItem(RadListDataItem item)
		{
			if (item.RowIndex >= 0)
				TopIndex = item.RowIndex;
		}

		public string ThemeName { get; set; }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>
	/// The items of a RadListControl, kept in the ListBox's own item list.
	/// </summary>
	public class RadListDataItemCollection : IEnumerable<RadListDataItem>
	{
		private RadListControl m_owner;

		internal RadListDataItemCollection(RadListControl owner)
		{
			m_owner = owner;
		}

		public RadListDataItem this[int iIndex]
		{
			get { return (RadListDataItem)m_owner.ListItems[iIndex]; }
		}

		public void Add(RadListDataItem item)
		{
			item.Owner = m_owner;
			m_owner.ListItems.Add(item);
		}

		public IEnumerator<RadListDataItem> GetEnumerator()
		{
			foreach (object item in m_owner.ListItems)
				yield return (RadListDataItem)item;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>
	/// One list entry; Selected and RowIndex read and change its list's selection.
	/// </summary>
	public class RadListDataItem
	{
		public RadListDataItem(string strText)
		{
			Text = strText;
		}

		public string Text { get; set; }

		internal RadListControl Owner { get; set; }

		/// <summary>
		/// The item's position in its list, or -1 while it is in none.
		/// </summary>
		public int RowIndex
		{
			get { return Owner == null ? -1 : Owner.ListItems.IndexOf(this); }
		}

		public bool Selected
		{
			get { return RowIndex >= 0 && Owner.GetSelected(RowIndex); }
			set
			{
				if (RowIndex >= 0)
					Owner.SetSelected(RowIndex, value);
			}
		}

		public override string ToString()
		{
			return Text;
		}
	}
}
