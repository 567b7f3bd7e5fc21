// Stand-in for the Telerik UI for WinForms grid (RadGridView), with only the members this project
// calls. It is a DataGridView that selects whole rows; its rows are GridViewRowInfo rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
	/// <summary>
	/// A grid of rows selected whole, one at a time unless MultiSelect is set. Rows are added
	/// through MasterTemplate.Rows and columns through MasterTemplate.Columns; SelectedRows,
	/// SelectionChanged, DoubleClick and ReadOnly are those of the DataGridView.
	/// </summary>
	public class RadGridView : DataGridView
	{
		private GridViewTemplate m_masterTemplate;

		public RadGridView()
		{
			m_masterTemplate = new GridViewTemplate(this);
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			MultiSelect = false;
			RowHeadersVisible = false;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			RowTemplate = new GridViewRowInfo();
		}

		public GridViewTemplate MasterTemplate
		{
			get { return m_masterTemplate; }
		}

		public new GridViewRowCollection Rows
		{
			get { return m_masterTemplate.Rows; }
		}

		/// <summary>
		/// The row holding the current cell; setting it makes the row's first cell current, which
		/// selects that row alone.
		/// </summary>
		public new GridViewRowInfo CurrentRow
		{
			get { return base.CurrentRow as GridViewRowInfo; }
			set { CurrentCell = (value == null) ? null : value.Cells[0]; }
		}

		public string ThemeName { get; set; }
	}

	/// <summary>
	/// The grid's rows and columns and how its columns share the width.
	/// </summary>
	public class GridViewTemplate
	{
		private RadGridView m_grid;
		private GridViewRowCollection m_rows;

		internal GridViewTemplate(RadGridView grid)
		{
			m_grid = grid;
			m_rows = new GridViewRowCollection(grid);
		}

		public GridViewRowCollection Rows
		{
			get { return m_rows; }
		}

		public DataGridViewColumnCollection Columns
		{
			get { return m_grid.Columns; }
		}

		/// <summary>
		/// Shows an empty row at the end for typing a new one; that row is not among Rows.
		/// </summary>
		public bool AllowAddNewRow
		{
			get { return m_grid.AllowUserToAddRows; }
			set { m_grid.AllowUserToAddRows = value; }
		}

		public GridViewAutoSizeColumnsMode AutoSizeColumnsMode
		{
			get { return m_grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill ? GridViewAutoSizeColumnsMode.Fill : GridViewAutoSizeColumnsMode.None; }
			set { m_grid.AutoSizeColumnsMode = (value == GridViewAutoSizeColumnsMode.Fill) ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
		}
	}

	public enum GridViewAutoSizeColumnsMode
	{
		None,
		Fill
	}

	/// <summary>
	/// The grid's data rows, in display order.
	/// </summary>
	public class GridViewRowCollection : IEnumerable<GridViewRowInfo>
	{
		private RadGridView m_grid;

		internal GridViewRowCollection(RadGridView grid)
		{
			m_grid = grid;
		}

		private DataGridViewRowCollection GridRows
		{
			get { return ((DataGridView)m_grid).Rows; }
		}

		public int Count
		{
			get { return GridRows.Count - (m_grid.AllowUserToAddRows ? 1 : 0); }
		}

		public GridViewRowInfo this[int iIndex]
		{
			get
			{
				if (iIndex < 0 || iIndex >= Count)
					throw new ArgumentOutOfRangeException("iIndex");
				return (GridViewRowInfo)GridRows[iIndex];
			}
		}

		/// <summary>
		/// Adds a row whose cells hold the values in column order.
		/// </summary>
		public GridViewRowInfo Add(params object[] values)
		{
			return this[GridRows.Add(values)];
		}

		public IEnumerator<GridViewRowInfo> GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
				yield return this[i];
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>
	/// One grid row; its Cells[i].Value are the values shown.
	/// </summary>
	public class GridViewRowInfo : DataGridViewRow
	{
		/// <summary>
		/// Whether the row is selected. Selecting a row in a grid without MultiSelect makes it the
		/// current row, so it is then the only selected one.
		/// </summary>
		public bool IsSelected
		{
			get { return Selected; }
			set
			{
				RadGridView grid = DataGridView as RadGridView;
				if (value && grid != null && !grid.MultiSelect)
					grid.CurrentRow = this;
				else
					Selected = value;
			}
		}
	}

	/// <summary>
	/// A text column; FieldName is the column's name.
	/// </summary>
	public class GridViewTextBoxColumn : DataGridViewTextBoxColumn
	{
		public string FieldName
		{
			get { return Name; }
			set { Name = value; }
		}
	}
}
