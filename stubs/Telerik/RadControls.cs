// Stand-in for the Telerik UI for WinForms controls (form, button, panel, label, text box, spin
// editor, radio button, check box), with only the members this project calls. Each is a thin
// subclass of the WinForms control it resembles; ThemeName is kept and not applied.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
	public class RadForm : Form, ISupportInitialize
	{
		private RootRadElement m_rootElement = RadElement.CreateControlTree();

		public string ThemeName { get; set; }
		public RootRadElement RootElement { get { return m_rootElement; } }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class RadButton : Button, ISupportInitialize
	{

		public string ThemeName { get; set; }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class RadPanel : Panel, ISupportInitialize
	{
		private RootRadElement m_rootElement = RadElement.CreateControlTree();

		public string ThemeName { get; set; }
		public RadElement GetChildAt(int iIndex) { return m_rootElement.GetChildAt(iIndex); }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>
	/// Sizes itself to its text unless TextWrap is set, which keeps the given size and wraps.
	/// </summary>
	public class RadLabel : Label, ISupportInitialize
	{

		public RadLabel()
		{
			AutoSize = true;
		}

		public bool TextWrap
		{
			get { return !AutoSize; }
			set { AutoSize = !value; }
		}

		public string ThemeName { get; set; }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class RadTextBox : TextBox, ISupportInitialize
	{

		public string ThemeName { get; set; }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>
	/// A numeric up-down; its BeginInit/EndInit are those of NumericUpDown.
	/// </summary>
	public class RadSpinEditor : NumericUpDown
	{

		public string ThemeName { get; set; }
	}

	/// <summary>
	/// ToggleState is On while the button is checked; ToggleStateChanged follows CheckedChanged.
	/// </summary>
	public class RadRadioButton : RadioButton, ISupportInitialize
	{

		public event StateChangedEventHandler ToggleStateChanged;

		public ToggleState ToggleState
		{
			get { return Checked ? ToggleState.On : ToggleState.Off; }
			set { Checked = (value == ToggleState.On); }
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			if (ToggleStateChanged != null)
				ToggleStateChanged(this, new StateChangedEventArgs());
		}

		public string ThemeName { get; set; }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>
	/// ToggleState is the check state (Checked is On, Unchecked is Off); ToggleStateChanged
	/// follows CheckStateChanged.
	/// </summary>
	public class RadCheckBox : CheckBox, ISupportInitialize
	{

		public event StateChangedEventHandler ToggleStateChanged;

		public ToggleState ToggleState
		{
			get { return CheckState == CheckState.Checked ? ToggleState.On : ToggleState.Off; }
			set { CheckState = (value == ToggleState.On) ? CheckState.Checked : CheckState.Unchecked; }
		}

		protected override void OnCheckStateChanged(EventArgs e)
		{
			base.OnCheckStateChanged(e);
			if (ToggleStateChanged != null)
				ToggleStateChanged(this, new StateChangedEventArgs());
		}

		public string ThemeName { get; set; }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

	/// <summary>
	/// Tells that a radio button or check box has just changed its toggle state.
	/// </summary>
	public class StateChangedEventArgs : EventArgs
	{
	}
}
