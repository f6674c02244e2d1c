namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.Collections;
	using System.Web.UI;
	using Infragistics.WebUI.Shared;

	/// <summary>One value of a row, under the column at the same index of the row's band.</summary>
	public class UltraGridCell
	{
		private object value;
		internal CellsCollection cells;

		public UltraGridCell() { }

		public UltraGridCell(object value) { this.value = value; }

		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		/// <summary>The value as the column formats it for display.</summary>
		public string Text
		{
			get { return Column == null ? (value == null ? "" : value.ToString()) : Column.GetText(value); }
		}

		public string GetText() { return Text; }

		public UltraGridRow Row { get { return cells == null ? null : cells.Row; } }

		public UltraGridBand Band { get { return Row == null ? null : Row.Band; } }

		/// <summary>Position in the row's cells, which is the index of its column.</summary>
		public int Index { get { return cells == null ? -1 : cells.IndexOf(this); } }

		public UltraGridColumn Column { get { return Band == null ? null : Band.Columns[Index]; } }

		/// <summary>True when the value was changed on the client in this round-trip.</summary>
		public bool DataChanged;

		/// <summary>The last client change applied to this cell.</summary>
		public StateChange CurrentCellChange;

		/// <summary>Index of the cell's template item in a templated column, -1 for none.</summary>
		public int CellItemIndex { get { return -1; } }

		public bool Selected
		{
			get { UltraGridLayout layout = Layout; return layout != null && layout.SelectedCells.Contains(this); }
			set
			{
				UltraGridLayout layout = Layout;
				if (layout == null || value == Selected)
					return;
				if (value)
					layout.SelectedCells.Add(this);
				else
					layout.SelectedCells.Remove(this);
			}
		}

		private UltraGridLayout Layout { get { return Band == null ? null : Band.Layout; } }
	}

	/// <summary>The cells of a row.</summary>
	public class CellsCollection : GridCollection
	{
		private UltraGridRow row;

		public CellsCollection(UltraGridRow row) { this.row = row; }

		public UltraGridRow Row { get { return row; } }

		public UltraGridCell this[int index] { get { return (UltraGridCell)Get(index); } }

		/// <summary>
		/// The cell under the column with this key, or null when the band has no such column.
		/// Cells missing up to that column are added empty.
		/// </summary>
		public UltraGridCell FromKey(string key)
		{
			UltraGridBand band = row.Band;
			UltraGridColumn column = band == null ? null : band.Columns.FromKey(key);
			if (column == null)
				return null;
			while (Count <= column.Index)
				Add();
			return this[column.Index];
		}

		public UltraGridCell Add() { return Add(new UltraGridCell()); }

		public UltraGridCell Add(UltraGridCell cell)
		{
			Insert(list.Count, cell);
			return cell;
		}

		public void Insert(int index, UltraGridCell cell)
		{
			list.Insert(index, cell);
			cell.cells = this;
		}

		public void RemoveAt(int index) { list.RemoveAt(index); }

		public void Clear() { list.Clear(); }
	}
}
