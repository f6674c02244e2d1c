namespace Infragistics.WebUI.UltraWebGrid.ExcelExport
{
	using System;

	/// <summary>
	/// Writes a header or footer line: one cell per visible column of the band at the cursor's
	/// indent, starting at the cursor, then moves the cursor to the next line.
	/// </summary>
	internal abstract class ExportMargin
	{
		protected ColumnManager columns;
		protected FireExportEvent[] fireEvent;
		private IExportCellFactory cellFactory;

		protected ExportMargin(ColumnManager columns, FireExportEvent[] pfnOnEventMethods, ExcelExporterImpl impl)
		{
			this.columns = columns;
			this.fireEvent = pfnOnEventMethods;
			this.cellFactory = impl;
		}

		/// <summary>
		/// The column at the cursor, or null past the band's last column.
		/// </summary>
		public ColumnDesc CurrentColumn
		{
			get { return columns.CurrentColumn; }
		}

		public void ProcessRows(UltraGridExporterHelper exportHelper, UltraGridRow row, UltraGridBand band)
		{
			ExportCursor cursor = columns.Cursor;
			// Handlers see the write position and may move it.
			exportHelper.currentPos.X = cursor.Column;
			exportHelper.currentPos.Y = cursor.Row;
			if (!RowExporting(exportHelper, band))
				return;
			cursor.SetCurrent(exportHelper.currentPos.Y, exportHelper.currentPos.X);

			for (ColumnDesc desc; null != (desc = CurrentColumn); cursor.NextColumn())
			{
				if (!CellExporting(exportHelper, desc.Key))
					continue;
				ExportCell cell = cellFactory.CreateExportCell(desc);
				cell.Cursor = cursor;
				Prepare(cell, desc);
				cell.Export(exportHelper, null);
				CellExported(exportHelper, desc.Key);
			}
			cursor.CarriageReturn();
			exportHelper.currentPos.X = cursor.Column;
			exportHelper.currentPos.Y = cursor.Row;
			RowExported(exportHelper, band);
		}

		protected abstract bool RowExporting(UltraGridExporterHelper exportHelper, UltraGridBand band);
		protected abstract void RowExported(UltraGridExporterHelper exportHelper, UltraGridBand band);
		protected abstract bool CellExporting(UltraGridExporterHelper exportHelper, UltraGridColumn column);
		protected abstract void CellExported(UltraGridExporterHelper exportHelper, UltraGridColumn column);
		protected abstract void Prepare(ExportCell cell, ColumnDesc desc);
	}

	/// <summary>
	/// Writes the column captions of a band in its header style.
	/// </summary>
	internal class ExportHeader : ExportMargin
	{
		public ExportHeader(ColumnManager columns, FireExportEvent[] pfnOnEventMethods, ExcelExporterImpl impl) : base(columns, pfnOnEventMethods, impl)
		{
		}

		protected override bool RowExporting(UltraGridExporterHelper exportHelper, UltraGridBand band)
		{
			return fireEvent[(int)ExportEvent.HeaderRowExporting](new HeaderRowExportingEventArgs(exportHelper, band));
		}

		protected override void RowExported(UltraGridExporterHelper exportHelper, UltraGridBand band)
		{
			fireEvent[(int)ExportEvent.HeaderRowExported](new HeaderRowExportedEventArgs(exportHelper, band));
		}

		protected override bool CellExporting(UltraGridExporterHelper exportHelper, UltraGridColumn column)
		{
			return fireEvent[(int)ExportEvent.HeaderCellExporting](new HeaderCellExportingEventArgs(exportHelper, column));
		}

		protected override void CellExported(UltraGridExporterHelper exportHelper, UltraGridColumn column)
		{
			fireEvent[(int)ExportEvent.HeaderCellExported](new HeaderCellExportedEventArgs(exportHelper, column));
		}

		protected override void Prepare(ExportCell cell, ColumnDesc desc)
		{
			cell.Context = ExportCell.CellContext.Header;
			cell.CellStyle = desc.HeaderStyle;
			cell.CellText = desc.HeaderText;
		}
	}

	/// <summary>
	/// Writes the column footers of a band in its footer style, closing the band's rows.
	/// </summary>
	internal class ExportFooter : ExportMargin
	{
		public ExportFooter(ColumnManager columns, FireExportEvent[] pfnOnEventMethods, ExcelExporterImpl impl) : base(columns, pfnOnEventMethods, impl)
		{
		}

		protected override bool RowExporting(UltraGridExporterHelper exportHelper, UltraGridBand band)
		{
			return fireEvent[(int)ExportEvent.SummaryRowExporting](new SummaryRowExportingEventArgs(exportHelper, columns.Cursor.OutlineLevel));
		}

		protected override void RowExported(UltraGridExporterHelper exportHelper, UltraGridBand band)
		{
			fireEvent[(int)ExportEvent.SummaryRowExported](new SummaryRowExportedEventArgs(exportHelper, columns.Cursor.OutlineLevel));
		}

		protected override bool CellExporting(UltraGridExporterHelper exportHelper, UltraGridColumn column)
		{
			return fireEvent[(int)ExportEvent.SummaryCellExporting](new SummaryCellExportingEventArgs(exportHelper, column));
		}

		protected override void CellExported(UltraGridExporterHelper exportHelper, UltraGridColumn column)
		{
			fireEvent[(int)ExportEvent.SummaryCellExported](new SummaryCellExportedEventArgs(exportHelper, column));
		}

		protected override void Prepare(ExportCell cell, ColumnDesc desc)
		{
			cell.Context = ExportCell.CellContext.Footer;
			cell.CellStyle = desc.FooterStyle;
			cell.CellText = desc.FooterText;
		}
	}

	/// <summary>
	/// Writes one grid row at the cursor: each visible column's cell, or for a group-by row its
	/// caption in one cell.
	/// </summary>
	internal class ExportRow
	{
		private FireExportEvent[] fireEvent;
		private ExportHeader header;
		private IExportCellFactory cellFactory;
		private ExportCursor cursor;

		public ExportRow(FireExportEvent[] pfnOnEventMethods, ExportHeader header, ExcelExporterImpl impl)
		{
			this.fireEvent = pfnOnEventMethods;
			this.header = header;
			this.cellFactory = impl;
		}

		public ExportCursor Cursor
		{
			get { return cursor; }
			set { cursor = value; }
		}

		/// <summary>
		/// Returns false only to stop the whole export; a cancelled row is skipped and the export
		/// goes on.
		/// </summary>
		public bool ExportRowCells(UltraGridExporterHelper exportHelper, UltraGridLayout layout, UltraGridRow row)
		{
			// Handlers see the write position and may move it.
			exportHelper.currentPos.X = cursor.Column;
			exportHelper.currentPos.Y = cursor.Row;
			if (!fireEvent[(int)ExportEvent.RowExporting](new RowExportingEventArgs(exportHelper, row)))
				return true;
			cursor.SetCurrent(exportHelper.currentPos.Y, exportHelper.currentPos.X);

			GroupByRow groupByRow = row as GroupByRow;
			if (null != groupByRow)
			{
				// The description stands alone, outside every column set, and the caption takes
				// the grouped column's header style.
				ColumnDesc desc = new ColumnDesc(layout.Grid, groupByRow.Column);
				ExportCell cell = cellFactory.CreateExportCell(desc);
				cell.Cursor = cursor;
				cell.CellStyle = desc.HeaderStyle;
				cell.CellText = groupByRow.Text;
				cell.Export(exportHelper, row);
			}
			else
			{
				for (ColumnDesc desc; null != (desc = header.CurrentColumn); cursor.NextColumn())
				{
					ExportCell cell = cellFactory.CreateExportCell(desc);
					cell.Cursor = cursor;
					cell.Export(exportHelper, row);
				}
			}
			cursor.CarriageReturn();
			exportHelper.currentPos.X = cursor.Column;
			exportHelper.currentPos.Y = cursor.Row;

			fireEvent[(int)ExportEvent.RowExported](new RowExportedEventArgs(exportHelper, row));
			return true;
		}
	}
}
