// Stand-in for the spreadsheet library's workbook model (Infragistics.Excel), as far as the grid's
// Excel exporter (004) calls it: a workbook of named worksheets holding cell values, formats,
// column widths, row heights and merged regions. BIFF8Writer writes it out as .xls through NPOI.
using System;
using System.Collections.Generic;

namespace Infragistics.Excel
{
	public class Workbook
	{
		private readonly WorksheetCollection worksheets;
		private Worksheet activeWorksheet;

		public Workbook()
		{
			worksheets = new WorksheetCollection(this);
		}

		public WorksheetCollection Worksheets
		{
			get { return worksheets; }
		}

		/// <summary>The first worksheet added, or null while the workbook has none.</summary>
		public Worksheet ActiveWorksheet
		{
			get
			{
				if (activeWorksheet == null && worksheets.Count > 0)
					activeWorksheet = worksheets[0];
				return activeWorksheet;
			}
		}

		public IWorksheetCellFormat CreateNewWorksheetCellFormat()
		{
			return new WorksheetCellFormat();
		}

		public IWorkbookFont CreateNewWorkbookFont()
		{
			return new WorkbookFont();
		}
	}

	public class WorksheetCollection
	{
		private readonly Workbook workbook;
		private readonly List<Worksheet> items = new List<Worksheet>();

		internal WorksheetCollection(Workbook workbook)
		{
			this.workbook = workbook;
		}

		internal int Count
		{
			get { return items.Count; }
		}

		internal Worksheet this[int index]
		{
			get { return items[index]; }
		}

		public Worksheet Add(string name)
		{
			Worksheet sheet = new Worksheet(workbook, name);
			items.Add(sheet);
			return sheet;
		}
	}

	public class Worksheet
	{
		private readonly Workbook workbook;
		private readonly string name;
		internal readonly SortedDictionary<int, WorksheetRow> rows = new SortedDictionary<int, WorksheetRow>();
		internal readonly SortedDictionary<int, WorksheetColumn> columns = new SortedDictionary<int, WorksheetColumn>();
		internal readonly List<WorksheetMergedCellsRegion> mergedRegions = new List<WorksheetMergedCellsRegion>();

		internal Worksheet(Workbook workbook, string name)
		{
			this.workbook = workbook;
			this.name = name;
		}

		public Workbook Workbook
		{
			get { return workbook; }
		}

		internal string Name
		{
			get { return name; }
		}

		public RowCollection Rows
		{
			get { return new RowCollection(this); }
		}

		public ColumnCollection Columns
		{
			get { return new ColumnCollection(this); }
		}

		public MergedCellsRegionCollection MergedCellsRegions
		{
			get { return new MergedCellsRegionCollection(this); }
		}
	}

	/// <summary>Rows are made on first use, so any index reads back a row.</summary>
	public class RowCollection
	{
		private readonly Worksheet sheet;

		internal RowCollection(Worksheet sheet)
		{
			this.sheet = sheet;
		}

		public WorksheetRow this[int index]
		{
			get
			{
				WorksheetRow row;
				if (!sheet.rows.TryGetValue(index, out row))
					sheet.rows[index] = row = new WorksheetRow();
				return row;
			}
		}
	}

	public class ColumnCollection
	{
		private readonly Worksheet sheet;

		internal ColumnCollection(Worksheet sheet)
		{
			this.sheet = sheet;
		}

		public WorksheetColumn this[int index]
		{
			get
			{
				WorksheetColumn column;
				if (!sheet.columns.TryGetValue(index, out column))
					sheet.columns[index] = column = new WorksheetColumn();
				return column;
			}
		}
	}

	public class MergedCellsRegionCollection
	{
		private readonly Worksheet sheet;

		internal MergedCellsRegionCollection(Worksheet sheet)
		{
			this.sheet = sheet;
		}

		public WorksheetMergedCellsRegion Add(int firstRow, int firstColumn, int lastRow, int lastColumn)
		{
			WorksheetMergedCellsRegion region = new WorksheetMergedCellsRegion(firstRow, firstColumn, lastRow, lastColumn);
			sheet.mergedRegions.Add(region);
			return region;
		}
	}

	public class WorksheetRow
	{
		internal readonly SortedDictionary<int, WorksheetCell> cells = new SortedDictionary<int, WorksheetCell>();

		/// <summary>Height in twips; 0 leaves the default height.</summary>
		public int Height { get; set; }

		public CellCollection Cells
		{
			get { return new CellCollection(this); }
		}
	}

	public class CellCollection
	{
		private readonly WorksheetRow row;

		internal CellCollection(WorksheetRow row)
		{
			this.row = row;
		}

		public WorksheetCell this[int index]
		{
			get
			{
				WorksheetCell cell;
				if (!row.cells.TryGetValue(index, out cell))
					row.cells[index] = cell = new WorksheetCell();
				return cell;
			}
		}
	}

	public class WorksheetColumn
	{
		/// <summary>Width in 1/256 of a character; 0 leaves the default width.</summary>
		public int Width { get; set; }
	}

	public class WorksheetCell
	{
		private IWorksheetCellFormat cellFormat;

		public object Value { get; set; }

		/// <summary>The cell's own format, made on first use.</summary>
		public IWorksheetCellFormat CellFormat
		{
			get
			{
				if (cellFormat == null)
					cellFormat = new WorksheetCellFormat();
				return cellFormat;
			}
		}

		internal bool HasFormat
		{
			get { return cellFormat != null; }
		}

		/// <summary>Whether a value of this type can be written into a cell: text, dates and the numeric and boolean types.</summary>
		public static bool IsCellTypeSupported(Type type)
		{
			return type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal)
				|| (type.IsPrimitive && type != typeof(IntPtr) && type != typeof(UIntPtr));
		}
	}

	public class WorksheetMergedCellsRegion
	{
		private readonly WorksheetCellFormat cellFormat = new WorksheetCellFormat();

		internal WorksheetMergedCellsRegion(int firstRow, int firstColumn, int lastRow, int lastColumn)
		{
			FirstRow = firstRow;
			FirstColumn = firstColumn;
			LastRow = lastRow;
			LastColumn = lastColumn;
		}

		internal int FirstRow { get; private set; }
		internal int FirstColumn { get; private set; }
		internal int LastRow { get; private set; }
		internal int LastColumn { get; private set; }

		/// <summary>The value shown by the whole region.</summary>
		public object Value { get; set; }

		public IWorksheetCellFormat CellFormat
		{
			get { return cellFormat; }
		}
	}
}
