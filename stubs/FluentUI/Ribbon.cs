// Stand-in for the FluentUI ribbon items, with only the members this project calls: plain
// objects that hold a button's caption, style, image, tag, drop-down items and click handlers.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FluentUI
{
	public enum RibbonButtonStyle
	{
		Normal,
		DropDown
	}

	/// <summary>
	/// A list of ribbon buttons, such as a menu or a button's drop-down.
	/// </summary>
	public class RibbonItemCollection : List<RibbonButton>
	{
	}

	/// <summary>
	/// A ribbon button; PerformClick raises Click as a user's click would.
	/// </summary>
	public class RibbonButton
	{
		private RibbonItemCollection m_dropDownItems = new RibbonItemCollection();

		public RibbonButton(string strText)
		{
			Text = strText;
			Style = RibbonButtonStyle.Normal;
		}

		public event EventHandler Click;

		public string Text { get; set; }

		public RibbonButtonStyle Style { get; set; }

		public object Tag { get; set; }

		public Image SmallImage { get; set; }

		public RibbonItemCollection DropDownItems
		{
			get { return m_dropDownItems; }
		}

		public void PerformClick()
		{
			if (Click != null)
				Click(this, EventArgs.Empty);
		}
	}
}

namespace FluentUI.RibbonHelpers
{
	/// <summary>
	/// Marks an extension of the ribbon; the project's own IRibbonExt adds what it needs.
	/// </summary>
	public interface IRibbonExt
	{
	}
}
