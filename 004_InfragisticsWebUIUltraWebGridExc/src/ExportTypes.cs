namespace Infragistics.WebUI.UltraWebGrid.ExcelExport
{
	using System;
	using System.Drawing;
	using System.Web.UI.WebControls;

	/// <summary>
	/// One export event handler slot: returns false when the handler cancelled what it reports.
	/// </summary>
	internal delegate bool FireExportEvent(EventArgs e);

	internal delegate void IndentChangedEventHandler(object sender, IndentChangedEventArgs icea);

	/// <summary>
	/// Slot of each event in the exporter's handler table; the numbers are the table's order.
	/// </summary>
	internal enum ExportEvent
	{
		BeginExport = 0,
		InitializeRow = 1,
		InitializeColumn = 2,
		RowExporting = 3,
		RowExported = 4,
		SummaryRowExporting = 5,
		SummaryRowExported = 6,
		HeaderRowExporting = 7,
		HeaderRowExported = 8,
		CellExporting = 9,
		CellExported = 10,
		HeaderCellExporting = 11,
		HeaderCellExported = 12,
		SummaryCellExporting = 13,
		SummaryCellExported = 14,
		EndExport = 15,
	}

	/// <summary>
	/// Indent levels before and after a cursor indent or outdent; group-by levels are not counted.
	/// </summary>
	internal class IndentChangedEventArgs : EventArgs
	{
		private int oldIndent;
		private int newIndent;

		public IndentChangedEventArgs(int oldIndent, int newIndent)
		{
			this.oldIndent = oldIndent;
			this.newIndent = newIndent;
		}

		public int OldIndent
		{
			get { return oldIndent; }
		}

		public int NewIndent
		{
			get { return newIndent; }
		}
	}

	/// <summary>
	/// The appearance values of one cell, gathered from its web style before they become an Excel
	/// cell format. A width of -1 in BorderWidth means each side has its own width.
	/// </summary>
	internal class AppearanceWarehouse
	{
		public Color BackColor;
		public Color ForeColor;
		public Color BorderColor;
		public Color LeftBorderColor;
		public Color RightBorderColor;
		public Color TopBorderColor;
		public Color BottomBorderColor;
		public BorderStyle BorderStyle;
		public int BorderWidth;
		public int LeftBorderWidth;
		public int RightBorderWidth;
		public int TopBorderWidth;
		public int BottomBorderWidth;
		public HorizontalAlign TextHAlign;
		public VerticalAlign TextVAlign;
		public FontInfo FontData;
	}

	/// <summary>
	/// Makes the writer of one cell for a column; the export implementation is the factory.
	/// </summary>
	internal interface IExportCellFactory
	{
		ExportCell CreateExportCell(ColumnDesc desc);
	}

	/// <summary>
	/// Names the product the exporter is licensed under, for the licence provider to look up.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class UltraGridExcelExporterLicenseAttribute : Infragistics.WebUI.Shared.UltraLicenseAttribute
	{
		public UltraGridExcelExporterLicenseAttribute(string productName) : base(productName)
		{
		}
	}

	internal partial class ExportCursor
	{
		/// <summary>
		/// The export's own cursor: it starts at the given cell and can indent and outdent.
		/// </summary>
		public ExportCursor(int row, int column)
		{
			startX = column;
			startY = row;
			origin = current = new Point(column, row);
			scope = new System.Collections.Stack();
		}

		/// <summary>
		/// A cursor at a fixed cell and outline level that does not indent.
		/// </summary>
		public ExportCursor(int row, int column, int outlineLevel)
		{
			startX = column;
			startY = row;
			origin = current = new Point(column, row);
			this.outlineLevel = outlineLevel;
		}
	}
}
