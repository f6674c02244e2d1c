/*
 * Event argument types handed to export handlers. Two bases, one plain and one cancelable, wrap
 * the exporter helper. They expose its workbook, worksheet, position and outline level as live
 * views, so reading or setting them acts on the helper's current state. Derived types add the
 * begin-export layout and rows, the row being initialized with its skip and terminate flags, the
 * grid row for row export, and the summary level for summary rows.
 */
using System;
using System.ComponentModel;
using Infragistics.WebUI.UltraWebGrid;


using Infragistics.Excel;

namespace Infragistics.WebUI.UltraWebGrid.ExcelExport
{

	public class ExcelExportEventArgs : EventArgs
	{
		UltraGridExporterHelper	exporterHelper;
		
		internal ExcelExportEventArgs(UltraGridExporterHelper exporterHelper)
		{
			this.exporterHelper	= exporterHelper;
		}

		/// <summary>
		/// Read through CurrentWorksheet, so it follows any worksheet a handler swaps in.
		/// </summary>
		public Infragistics.Excel.Workbook Workbook
		{
			get
			{
				return this.exporterHelper.CurrentWorksheet.Workbook;
			}
		}

		public Worksheet CurrentWorksheet
		{
			get
			{
				return this.exporterHelper.CurrentWorksheet;
			}

			// Replaces the helper's worksheet, so later writes go to the new sheet.
			set
			{
				this.exporterHelper.CurrentWorksheet = value;
			}
		}

		/// <summary>
		/// ProcessRow copies the cursor into this position at the start of each row, so a change
		/// made here lasts at most until the next row begins.
		/// </summary>
		public int CurrentRowIndex
		{
			get
			{
				return exporterHelper.currentPos.Y;
			}

			set
			{
				exporterHelper.currentPos.Y	= value;
			}
		}

		public int CurrentColumnIndex
		{
			get
			{
				return exporterHelper.currentPos.X;
			}

			set
			{
				exporterHelper.currentPos.X	= value;
			}
		}

		/// <summary>
		/// Read-only. ProcessRow sets the helper's level to the row's level before raising
		/// InitializeRow.
		/// </summary>
		public int CurrentOutlineLevel
		{
			get
			{
				return exporterHelper.HierarchyLevel;
			}
		}
	}

	/// <summary>
	/// Repeats the members of ExcelExportEventArgs because it derives from CancelEventArgs instead.
	/// </summary>
	public class ExcelExportCancelEventArgs : CancelEventArgs
	{
		UltraGridExporterHelper	exporterHelper;
		
		internal ExcelExportCancelEventArgs(UltraGridExporterHelper exporterHelper)
		{
			this.exporterHelper	= exporterHelper;
		}

		public Infragistics.Excel.Workbook Workbook
		{
			get
			{
				return this.exporterHelper.CurrentWorksheet.Workbook;
			}
		}

		public Worksheet CurrentWorksheet
		{
			get
			{
				return this.exporterHelper.CurrentWorksheet;
			}

			set
			{
				this.exporterHelper.CurrentWorksheet = value;
			}
		}

		public int CurrentRowIndex
		{
			get
			{
				return exporterHelper.currentPos.Y;
			}

			set
			{
				exporterHelper.currentPos.Y	= value;
			}
		}

		public int CurrentColumnIndex
		{
			get
			{
				return exporterHelper.currentPos.X;
			}

			set
			{
				exporterHelper.currentPos.X	= value;
			}
		}

		public int CurrentOutlineLevel
		{
			get
			{
				return exporterHelper.HierarchyLevel;
			}
		}
	}


	/// <summary>
	/// Raised through slot 0 by BeginExport, with the layout and the top-level rows about to be
	/// exported.
	/// </summary>
	public class BeginExportEventArgs : ExcelExportEventArgs
	{
		UltraGridLayout		layout;
		RowsCollection		rows;

		internal BeginExportEventArgs(UltraGridExporterHelper exporterHelper, UltraGridLayout layout, RowsCollection rows) : base(exporterHelper)
		{
			this.layout			= layout;
			this.rows			= rows;
		}

		public UltraGridLayout Layout
		{ 
			get
			{ 
				return layout; 
			} 
		}

		public RowsCollection Rows
		{ 
			get
			{ 
				return rows; 
			} 
		}
	}


	/// <summary>
	/// SkipRow is held in this object, while SkipDescendants, SkipSiblings and TerminateExport
	/// write straight through to the ProcessRowParams that the row walker reads.
	/// </summary>
	public class ExcelExportInitializeRowEventArgs : ExcelExportEventArgs
	{

		UltraGridRow			row;
		ProcessRowParams		processRowParams;
		bool					skipRow;

		internal ExcelExportInitializeRowEventArgs(UltraGridExporterHelper exporterHelper, ProcessRowParams processRowParams, UltraGridRow row) : base(exporterHelper)
		{
			this.row						= row;
			this.processRowParams			= processRowParams;
			skipRow							= false;
		}

		public UltraGridRow Row
		{			
			get { return row; }
		}

		/// <summary>
		/// False by default. ProcessRow sets it, together with SkipDescendants, for hidden rows
		/// before the handler runs.
		/// </summary>
		public bool SkipRow													
		{															
			get{ return skipRow; }									
			set{ skipRow = value; }									
		}

		public bool SkipDescendants
		{
			get{ return processRowParams.SkipDescendants; }		
			set{ processRowParams.SkipDescendants = value; }	
		}

		public bool SkipSiblings
		{
			get{ return processRowParams.SkipSiblings; }		
			set{ processRowParams.SkipSiblings = value; }	
		}

		public bool TerminateExport
		{
			get{ return processRowParams.TerminateExport; }		
			set{ processRowParams.TerminateExport = value; }	
		}
	}


	public class RowExportingEventArgs : ExcelExportCancelEventArgs
	{
		UltraGridRow gridRow;
		
		internal RowExportingEventArgs(UltraGridExporterHelper exporterHelper, UltraGridRow gridRow) : base(exporterHelper)
		{
			this.gridRow	= gridRow;
		}

		public UltraGridRow GridRow
		{
			get
			{
				return this.gridRow;
			}
		}
	}

	public class RowExportedEventArgs : ExcelExportEventArgs
	{
		UltraGridRow gridRow;
		
		internal RowExportedEventArgs(UltraGridExporterHelper exporterHelper, UltraGridRow gridRow) : base(exporterHelper)
		{
			this.gridRow	= gridRow;
		}

		public UltraGridRow GridRow
		{
			get
			{
				return this.gridRow;
			}
		}
	}

	public class SummaryRowExportingEventArgs : ExcelExportCancelEventArgs
	{
		/// <summary>
		/// Level supplied by the code that raises the summary row event.
		/// </summary>
		int	summaryLevel;
		
		internal SummaryRowExportingEventArgs(UltraGridExporterHelper exporterHelper, int summaryLevel) : base(exporterHelper)
		{
			this.summaryLevel	= summaryLevel;
		}

		public int SummaryLevel
		{
			get
			{
				return this.summaryLevel;
			}
		}
	}

	public class SummaryRowExportedEventArgs : ExcelExportEventArgs
	{
		int	summaryLevel;
		
		internal SummaryRowExportedEventArgs(UltraGridExporterHelper exporterHelper, int summaryLevel) : base(exporterHelper)
		{
			this.summaryLevel	= summaryLevel;
		}

		public int SummaryLevel
		{
			get
			{
				return this.summaryLevel;
			}
		}
	}
}
