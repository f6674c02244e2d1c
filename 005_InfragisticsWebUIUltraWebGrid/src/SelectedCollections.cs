/*
 * Three typed lists of a layout's selected rows, cells and columns, each resting on
 * GridCollection's list, so an index past the end reads as null. Add does not check for
 * duplicates, so a selection that is added twice stays listed twice.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
	using System;

	/// <summary>The selected rows of a layout.</summary>
	public class SelectedRowsCollection : GridCollection
	{
		/// <summary>
		/// Only the constructor that takes a layout sets this; the parameterless one leaves it
		/// null.
		/// </summary>
		internal UltraGridLayout lo;
		public SelectedRowsCollection() { }
		public SelectedRowsCollection(UltraGridLayout lo) { this.lo = lo; }
		/// <summary>
		/// With three selected rows, this[3] or this[-1] returns null instead of throwing.
		/// </summary>
		public UltraGridRow this[int index] { get { return (UltraGridRow)Get(index); } }
		public void Add(UltraGridRow row) { list.Add(row); }
		/// <summary>
		/// Removes only the first matching entry and does nothing when the row is not listed.
		/// </summary>
		public void Remove(UltraGridRow row) { list.Remove(row); }
		public void Clear() { list.Clear(); }
	}

	/// <summary>The selected cells of a layout.</summary>
	public class SelectedCellsCollection : GridCollection
	{
		internal UltraGridLayout lo;
		public SelectedCellsCollection() { }
		public SelectedCellsCollection(UltraGridLayout lo) { this.lo = lo; }
		public UltraGridCell this[int index] { get { return (UltraGridCell)Get(index); } }
		public void Add(UltraGridCell cell) { list.Add(cell); }
		public void Remove(UltraGridCell cell) { list.Remove(cell); }
		public void Clear() { list.Clear(); }
		/// <summary>Position of the cell in its row.</summary>
		public int index(UltraGridCell cell) { return cell.Index; }
	}

	/// <summary>The selected columns of a layout.</summary>
	public class SelectedColsCollection : GridCollection
	{
		internal UltraGridLayout lo;
		public SelectedColsCollection() { }
		public SelectedColsCollection(UltraGridLayout lo) { this.lo = lo; }
		public UltraGridColumn this[int index] { get { return (UltraGridColumn)Get(index); } }
		public void Add(UltraGridColumn column) { list.Add(column); }
		public void Remove(UltraGridColumn column) { list.Remove(column); }
		public void Clear() { list.Clear(); }
	}
}
