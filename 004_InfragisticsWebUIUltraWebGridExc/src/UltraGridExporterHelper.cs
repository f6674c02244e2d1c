namespace Infragistics.WebUI.UltraWebGrid.ExcelExport
{
	using System.Collections;
	using System.Drawing;
	using Infragistics.Excel;

	/// <summary>
	/// What the grid's Export calls while it walks its rows; it hands each step to the exporter
	/// and carries the export's shared state: the target sheet and the write position.
	/// </summary>
	public class UltraGridExporterHelper : IUltraGridExporter
	{
		private UltraWebGridExcelExporter exporter;
		private Worksheet currentWorksheet;

		internal Point currentPos;
		internal UltraGridBand lastBand;
		internal int HierarchyLevel;
		internal BitArray skipSiblings;
		internal Hashtable columnExcelFormats;

		internal UltraGridExporterHelper(UltraWebGridExcelExporter exporter, Worksheet worksheet, int startRow, int startColumn)
		{
			this.exporter = exporter;
			this.currentWorksheet = worksheet;
			this.currentPos = new Point(startColumn, startRow);
		}

		public Worksheet CurrentWorksheet
		{
			get { return currentWorksheet; }
			set { currentWorksheet = value; }
		}

		public void BeginExport(UltraGridLayout exportLayout, RowsCollection rows)
		{
			exporter.BeginExportInternal(this, exportLayout, rows);
		}

		public void ProcessRow(UltraGridRow row, ProcessRowParams processRowParams)
		{
			exporter.ProcessGridRowInternal(this, row, processRowParams);
		}

		public void EndExport(bool cancelled)
		{
			exporter.EndExportInternal(this, cancelled);
		}
	}
}
