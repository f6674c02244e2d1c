namespace Infragistics.WebUI.UltraWebGrid
{
	using System;

	/// <summary>Data of the grid's layout events.</summary>
	public class LayoutEventArgs : EventArgs
	{
		private UltraGridLayout layout;
		public LayoutEventArgs(UltraGridLayout layout) { this.layout = layout; }
		/// <summary>The layout being initialized.</summary>
		public UltraGridLayout Layout { get { return layout; } }
	}

	/// <summary>Data of the grid's row events; setting Cancel undoes the change.</summary>
	public class RowEventArgs : EventArgs
	{
		private UltraGridRow row;
		private object data;
		public RowEventArgs(UltraGridRow row, object data) { this.row = row; this.data = data; }
		/// <summary>The row the event is about.</summary>
		public UltraGridRow Row { get { return row; } }
		/// <summary>The row as it was before the change (update events) or the old index (delete events).</summary>
		public object Data { get { return data; } }
		/// <summary>Set by a handler to cancel the change.</summary>
		public bool Cancel;
	}

	/// <summary>Data of the grid's cell events; setting Cancel undoes the change.</summary>
	public class CellEventArgs : EventArgs
	{
		private UltraGridCell cell;
		private object oldValue;
		public CellEventArgs(UltraGridCell cell, object oldValue) { this.cell = cell; this.oldValue = oldValue; }
		/// <summary>The cell the event is about.</summary>
		public UltraGridCell Cell { get { return cell; } }
		/// <summary>The cell's value before the change.</summary>
		public object OldValue { get { return oldValue; } }
		/// <summary>Set by a handler to cancel the change.</summary>
		public bool Cancel;
	}

	/// <summary>Data of the PageIndexChanged event.</summary>
	public class PageEventArgs : EventArgs
	{
		private int newPageIndex, oldPageIndex;
		public PageEventArgs(int newPageIndex, int oldPageIndex) { this.newPageIndex = newPageIndex; this.oldPageIndex = oldPageIndex; }
		/// <summary>The page the user chose.</summary>
		public int NewPageIndex { get { return newPageIndex; } }
		/// <summary>The page shown before.</summary>
		public int OldPageIndex { get { return oldPageIndex; } }
		/// <summary>Set by a handler to keep the old page.</summary>
		public bool Cancel;
	}

	/// <summary>Data of the SortColumn event.</summary>
	public class SortColumnEventArgs : EventArgs
	{
		private int bandNo, columnNo;
		private bool keepExisting;
		public SortColumnEventArgs(int bandNo, int columnNo, bool keepExisting) { this.bandNo = bandNo; this.columnNo = columnNo; this.keepExisting = keepExisting; }
		/// <summary>Index of the band of the sorted column.</summary>
		public int BandNo { get { return bandNo; } }
		/// <summary>Index of the sorted column in its band.</summary>
		public int ColumnNo { get { return columnNo; } }
		/// <summary>True when the earlier sorted columns are kept.</summary>
		public bool KeepExisting { get { return keepExisting; } }
		/// <summary>Set by a handler to undo the sort.</summary>
		public bool Cancel;
	}

	/// <summary>Data of the InitializeDataSource event.</summary>
	public class UltraGridEventArgs : EventArgs
	{
		/// <summary>Set by a handler that has bound the grid itself.</summary>
		public bool Cancel;
	}

	/// <summary>Data of the footer events.</summary>
	public class FooterEventArgs : EventArgs
	{
	}

	public delegate void InitializeLayoutEventHandler(object sender, LayoutEventArgs e);
	public delegate void InitializeDataSourceEventHandler(object sender, UltraGridEventArgs e);
	public delegate void PageIndexChangedEventHandler(object sender, PageEventArgs e);
	public delegate void SortColumnEventHandler(object sender, SortColumnEventArgs e);
	public delegate void UpdateCellEventHandler(object sender, CellEventArgs e);
	public delegate void UpdateCellBatchEventHandler(object sender, CellEventArgs e);
	public delegate void UpdateRowEventHandler(object sender, RowEventArgs e);
	public delegate void UpdateRowBatchEventHandler(object sender, RowEventArgs e);
	public delegate void AddRowEventHandler(object sender, RowEventArgs e);
	public delegate void AddRowBatchEventHandler(object sender, RowEventArgs e);
	public delegate void DeleteRowEventHandler(object sender, RowEventArgs e);
	public delegate void DeleteRowBatchEventHandler(object sender, RowEventArgs e);
}
