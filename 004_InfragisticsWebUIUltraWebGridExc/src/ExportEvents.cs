/*
 * Declares the handler delegates for the sixteen Excel export events and the argument objects that
 * carry grid rows, columns, bands and values to those handlers. Each Exporting argument derives
 * from the cancellable base and is built before its step is written; each Exported argument is
 * built after it. The header and footer writers build the header and summary arguments with the
 * column under their cursor, and CellExportingEventArgs lets a handler replace the value written
 * for a data cell.
 */
namespace Infragistics.WebUI.UltraWebGrid.ExcelExport
{
	using System;

	/// <summary>
	/// The sixteen delegates follow the ExportEvent slots in the same order, from BeginExport to
	/// EndExport.
	/// </summary>
	public delegate void BeginExportEventHandler(object sender, BeginExportEventArgs e);
	public delegate void InitializeRowEventHandler(object sender, ExcelExportInitializeRowEventArgs e);
	public delegate void InitializeColumnEventHandler(object sender, InitializeColumnEventArgs e);
	public delegate void RowExportingEventHandler(object sender, RowExportingEventArgs e);
	public delegate void RowExportedEventHandler(object sender, RowExportedEventArgs e);
	public delegate void SummaryRowExportingEventHandler(object sender, SummaryRowExportingEventArgs e);
	public delegate void SummaryRowExportedEventHandler(object sender, SummaryRowExportedEventArgs e);
	public delegate void HeaderRowExportingEventHandler(object sender, HeaderRowExportingEventArgs e);
	public delegate void HeaderRowExportedEventHandler(object sender, HeaderRowExportedEventArgs e);
	public delegate void CellExportingEventHandler(object sender, CellExportingEventArgs e);
	public delegate void CellExportedEventHandler(object sender, CellExportedEventArgs e);
	public delegate void HeaderCellExportingEventHandler(object sender, HeaderCellExportingEventArgs e);
	public delegate void HeaderCellExportedEventHandler(object sender, HeaderCellExportedEventArgs e);
	public delegate void SummaryCellExportingEventHandler(object sender, SummaryCellExportingEventArgs e);
	public delegate void SummaryCellExportedEventHandler(object sender, SummaryCellExportedEventArgs e);
	public delegate void EndExportEventHandler(object sender, EndExportEventArgs e);

	/// <summary>
	/// Lets a handler give the Excel number format of a column; the grid's own format string comes
	/// with it. An empty format counts as none.
	/// </summary>
	public class InitializeColumnEventArgs : EventArgs
	{
		/// <summary>
		/// Read-only for handlers; only the Excel format can be changed.
		/// </summary>
		private string frameworkFormatString;
		private string excelFormatString;
		private UltraGridColumn column;

		/// <summary>
		/// Internal, so only the exporter builds these; handlers receive them.
		/// </summary>
		internal InitializeColumnEventArgs(string frameworkFormatString, string excelFormatString, UltraGridColumn column)
		{
			this.frameworkFormatString = frameworkFormatString;
			this.excelFormatString = excelFormatString;
			this.column = column;
		}

		public string FrameworkFormatString
		{
			get { return frameworkFormatString; }
		}

		public string ExcelFormatString
		{
			get { return excelFormatString; }
			set { excelFormatString = value; }
		}

		public UltraGridColumn Column
		{
			get { return column; }
		}
	}

	/// <summary>
	/// Raised before a data cell is written. Setting Value replaces what is written.
	/// </summary>
	public class CellExportingEventArgs : ExcelExportCancelEventArgs
	{
		private UltraGridRow gridRow;
		private UltraGridColumn gridColumn;
		private ExportCell.CellContext context;
		private object value;
		/// <summary>
		/// Set by the Value setter and never cleared. Assigning null still counts as an override,
		/// so null is what gets written.
		/// </summary>
		private bool isValueOverriden;

		internal CellExportingEventArgs(UltraGridExporterHelper exporterHelper, UltraGridRow gridRow, UltraGridColumn gridColumn, ExportCell.CellContext context) : base(exporterHelper)
		{
			this.gridRow = gridRow;
			this.gridColumn = gridColumn;
			this.context = context;
		}

		public UltraGridRow GridRow
		{
			get { return gridRow; }
		}

		public UltraGridColumn GridColumn
		{
			get { return gridColumn; }
		}

		/// <summary>
		/// The grid cell's value until a handler sets another; header and footer cells have none.
		/// </summary>
		public object Value
		{
			get
			{
				// Header and footer cells have no row, and group-by rows have no per-column cell.
				// In those cases the field is returned, which stays null until a handler sets it.
				if (isValueOverriden || null == gridRow || gridRow is GroupByRow)
					return value;
				// The cell is found by the column's Index in the row's Cells, and each read
				// fetches the live cell value. gridColumn must be non-null here.
				return gridRow.Cells[gridColumn.Index].Value;
			}
			set
			{
				this.value = value;
				isValueOverriden = true;
			}
		}

		public bool IsValueOverriden
		{
			get { return isValueOverriden; }
		}
	}

	public class CellExportedEventArgs : ExcelExportEventArgs
	{
		private UltraGridRow gridRow;
		private UltraGridColumn gridColumn;
		private object value;

		/// <summary>
		/// value is the value actually written: the grid cell's value or a handler's override.
		/// </summary>
		internal CellExportedEventArgs(UltraGridExporterHelper exporterHelper, UltraGridRow gridRow, UltraGridColumn gridColumn, object value) : base(exporterHelper)
		{
			this.gridRow = gridRow;
			this.gridColumn = gridColumn;
			this.value = value;
		}

		public UltraGridRow GridRow
		{
			get { return gridRow; }
		}

		public UltraGridColumn GridColumn
		{
			get { return gridColumn; }
		}

		/// <summary>The value that was written.</summary>
		public object Value
		{
			get { return value; }
		}
	}

	/// <summary>
	/// Raised before the column headers of a band are written.
	/// </summary>
	public class HeaderRowExportingEventArgs : ExcelExportCancelEventArgs
	{
		private UltraGridBand band;

		/// <summary>
		/// Built by ExportHeader with the band given to ProcessRows. If a handler cancels,
		/// ProcessRows returns before any cell is written and before the cursor moves to a new
		/// line, and no HeaderRowExported follows.
		/// </summary>
		internal HeaderRowExportingEventArgs(UltraGridExporterHelper exporterHelper, UltraGridBand band) : base(exporterHelper)
		{
			this.band = band;
		}

		public UltraGridBand Band
		{
			get { return band; }
		}
	}

	public class HeaderRowExportedEventArgs : ExcelExportEventArgs
	{
		private UltraGridBand band;

		internal HeaderRowExportedEventArgs(UltraGridExporterHelper exporterHelper, UltraGridBand band) : base(exporterHelper)
		{
			this.band = band;
		}

		public UltraGridBand Band
		{
			get { return band; }
		}
	}

	public class HeaderCellExportingEventArgs : ExcelExportCancelEventArgs
	{
		private UltraGridColumn gridColumn;

		/// <summary>
		/// Cancelling skips only this caption. The loop's NextColumn still runs, so the cell stays
		/// blank and the next column keeps its own place.
		/// </summary>
		internal HeaderCellExportingEventArgs(UltraGridExporterHelper exporterHelper, UltraGridColumn gridColumn) : base(exporterHelper)
		{
			this.gridColumn = gridColumn;
		}

		public UltraGridColumn GridColumn
		{
			get { return gridColumn; }
		}
	}

	public class HeaderCellExportedEventArgs : ExcelExportEventArgs
	{
		private UltraGridColumn gridColumn;

		internal HeaderCellExportedEventArgs(UltraGridExporterHelper exporterHelper, UltraGridColumn gridColumn) : base(exporterHelper)
		{
			this.gridColumn = gridColumn;
		}

		public UltraGridColumn GridColumn
		{
			get { return gridColumn; }
		}
	}

	public class SummaryCellExportingEventArgs : ExcelExportCancelEventArgs
	{
		private UltraGridColumn gridColumn;

		/// <summary>
		/// Built by ExportFooter for each column of the footer line. A cancel here also leaves a
		/// blank cell and moves on to the next column.
		/// </summary>
		internal SummaryCellExportingEventArgs(UltraGridExporterHelper exporterHelper, UltraGridColumn gridColumn) : base(exporterHelper)
		{
			this.gridColumn = gridColumn;
		}

		public UltraGridColumn GridColumn
		{
			get { return gridColumn; }
		}
	}

	public class SummaryCellExportedEventArgs : ExcelExportEventArgs
	{
		private UltraGridColumn gridColumn;

		internal SummaryCellExportedEventArgs(UltraGridExporterHelper exporterHelper, UltraGridColumn gridColumn) : base(exporterHelper)
		{
			this.gridColumn = gridColumn;
		}

		public UltraGridColumn GridColumn
		{
			get { return gridColumn; }
		}
	}

	/// <summary>
	/// Raised when the export ends, also after a cancelled one.
	/// </summary>
	public class EndExportEventArgs : ExcelExportEventArgs
	{
		private bool cancelled;

		/// <summary>
		/// True when the export was cancelled; the arguments are still raised in that case.
		/// </summary>
		internal EndExportEventArgs(UltraGridExporterHelper exporterHelper, bool cancelled) : base(exporterHelper)
		{
			this.cancelled = cancelled;
		}

		public bool Cancelled
		{
			get { return cancelled; }
		}
	}
}
