// Stand-in for the Telerik UI for WinForms controls (element tree), with only the members this
// project calls. Elements are plain objects holding values; the WinForms controls paint themselves.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
	/// <summary>
	/// One node of a control's element tree: a few visual values and its child elements.
	/// </summary>
	public class RadElement
	{
		private List<RadElement> m_children = new List<RadElement>();

		public RadElement(params RadElement[] children)
		{
			foreach (RadElement child in children)
			{
				child.Parent = this;
				m_children.Add(child);
			}
		}

		public RadElement Parent { get; private set; }

		public IList<RadElement> Children
		{
			get { return m_children.AsReadOnly(); }
		}

		public Color BackColor { get; set; }

		public Color ForeColor { get; set; }

		public Padding Padding { get; set; }

		public RadElement GetChildAt(int iIndex)
		{
			return m_children[iIndex];
		}

		/// <summary>
		/// The tree a stand-in form or panel carries: the control's own element holding its fill
		/// (child 0) and its border (child 1).
		/// </summary>
		internal static RootRadElement CreateControlTree()
		{
			return new RootRadElement(new RadElement(new Primitives.FillPrimitive(), new Primitives.BorderPrimitive()));
		}
	}

	/// <summary>
	/// The root of a control's element tree.
	/// </summary>
	public class RootRadElement : RadElement
	{
		public RootRadElement(params RadElement[] children) : base(children)
		{
		}

		public bool ApplyShapeToControl { get; set; }
	}

	/// <summary>
	/// An element with a caption, such as a tab or a combo box entry.
	/// </summary>
	public class RadItem : RadElement
	{
		private string m_strText = string.Empty;

		public RadItem(params RadElement[] children) : base(children)
		{
		}

		public string Text
		{
			get { return m_strText; }
			set
			{
				m_strText = value ?? string.Empty;
				OnTextChanged();
			}
		}

		/// <summary>
		/// Lets the control showing this item take over the new caption.
		/// </summary>
		protected virtual void OnTextChanged()
		{
		}

		public override string ToString()
		{
			return m_strText;
		}
	}

	/// <summary>
	/// The items of a tab strip or a combo box; the owning control mirrors each insertion and
	/// removal into its WinForms view.
	/// </summary>
	public class RadItemCollection : Collection<RadItem>
	{
		private System.Action<int, RadItem> m_fnInserted;
		private System.Action<int> m_fnRemoved;

		internal RadItemCollection(System.Action<int, RadItem> fnInserted, System.Action<int> fnRemoved)
		{
			m_fnInserted = fnInserted;
			m_fnRemoved = fnRemoved;
		}

		public void AddRange(params RadItem[] items)
		{
			foreach (RadItem item in items)
				Add(item);
		}

		protected override void InsertItem(int iIndex, RadItem item)
		{
			m_fnInserted(iIndex, item);
			base.InsertItem(iIndex, item);
		}

		protected override void RemoveItem(int iIndex)
		{
			m_fnRemoved(iIndex);
			base.RemoveItem(iIndex);
		}

		protected override void SetItem(int iIndex, RadItem item)
		{
			RemoveItem(iIndex);
			InsertItem(iIndex, item);
		}

		protected override void ClearItems()
		{
			while (Count > 0)
				RemoveItem(Count - 1);
		}
	}
}

namespace Telerik.WinControls.Primitives
{
	/// <summary>
	/// The fill of a control's element.
	/// </summary>
	public class FillPrimitive : RadElement
	{
		public int NumberOfColors { get; set; }
	}

	/// <summary>
	/// The border of a control's element; ForeColor is its colour.
	/// </summary>
	public class BorderPrimitive : RadElement
	{
		public float Width { get; set; }
	}
}

namespace Telerik.WinControls.Layouts
{
	/// <summary>
	/// The element laying out an item's image and text; it is as large as its item's caption.
	/// </summary>
	public class ImageAndTextLayoutPanel : RadElement
	{
		public Size Size
		{
			get
			{
				RadItem item = Parent as RadItem;
				return item == null ? Size.Empty : TextRenderer.MeasureText(item.Text, Control.DefaultFont);
			}
		}
	}
}

namespace Telerik.WinControls.Enumerations
{
	public enum ToggleState
	{
		Off,
		On
	}
}
