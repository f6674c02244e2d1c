/*
 * Drives the export of grid rows into worksheet rows. BeginExport builds the ColumnManager and the
 * header and footer exporters around the shared cursor, raises the begin event, and writes or
 * defers the top header. It must run before any ProcessGridRow call, because those objects are
 * created there. Each row then passes through a swappable delegate that moves the cursor to the
 * row's outline level, writing footers when climbing out of a level and headers when entering one,
 * before raising InitializeRow and exporting the cells. EndExport unwinds the remaining levels
 * with their footers, flushes the column regions and raises the end event.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.Shared;

namespace Infragistics.WebUI.UltraWebGrid.ExcelExport
{
	internal class ExcelExporterImpl : IExportCellFactory
	{
		private UltraGridExporterHelper		exportHelper;
		private UltraGridLayout				defaultLayout;

		private FireExportEvent[]			fireEvent;
		private ExportHeader				header;
		private ExportFooter				footer;
		private ExportCursor				cursor;
		
		private IResolveStyles				resolver;

		/// <summary>
		/// Holds the trailing row of each outer level while a deeper level is exported, so that
		/// level's footer can be written once the export climbs back.
		/// </summary>
		private Stack						trailerHopper;
		/// <summary>
		/// Last row exported at the current level, used to fill that level's footer.
		/// </summary>
		private UltraGridRow				trailingRow = null;

		bool								justPopped = false;

		/// <summary>
		/// Band index whose column header is postponed until the first row that is not a group-by
		/// row appears; -1 means no header is pending.
		/// </summary>
		int			deferHeader;
		private delegate void				ProcessRowDelegate(UltraGridRow row, ProcessRowParams processRowParams);
		/// <summary>
		/// Points at ProcessRow normally, and at ProcessRowGroupBy while a header is deferred.
		/// </summary>
		private ProcessRowDelegate			mpfnProcessGridRow;

		[Flags]
		private enum EvtFilter
		{
			Cell = 1, Header = 2, Row = 4, Summary = 8,
		}

		private class EvtFirewall
		{
			private bool BlackHole(EventArgs e)
			{
				return true;
			}

			/// <summary>
			/// ExportEvent slots passed through for each EvtFilter category, in the order Cell,
			/// Header, Row, Summary that Filter reads them.
			/// </summary>
			public static ExportEvent[][] fwConfig =
			{	new ExportEvent[] {										// Cell
						ExportEvent.CellExported,
						ExportEvent.CellExporting,
						ExportEvent.InitializeColumn,
				},
				new ExportEvent[] {										// Header
						ExportEvent.HeaderCellExported,
						ExportEvent.HeaderCellExporting,
						ExportEvent.HeaderRowExported,
						ExportEvent.HeaderRowExporting,
				},
				new ExportEvent[] {										// Row
						ExportEvent.RowExported,
						ExportEvent.RowExporting,
						ExportEvent.InitializeRow,
				},
				new ExportEvent[] {										// Summary
						ExportEvent.SummaryCellExported,
						ExportEvent.SummaryCellExporting,
						ExportEvent.SummaryRowExported,
						ExportEvent.SummaryRowExporting,
				}
			};

			/// <summary>
			/// Builds a fresh 16-slot table and first fills every slot with BlackHole, which
			/// returns true without calling any handler. It then copies the incoming delegates for
			/// the chosen categories, so EvtFilter.Row lets only RowExported, RowExporting and
			/// InitializeRow through. Each ExportEvent value used as a slot must lie between 0 and
			/// 15.
			/// </summary>
			public static FireExportEvent[] Filter(FireExportEvent[] incoming, EvtFilter constraints)
			{
				FireExportEvent		blackHole		= new FireExportEvent(new EvtFirewall().BlackHole);
				FireExportEvent[]	outgoing		= new FireExportEvent[16];

				#region Initialize output with black-hole events
				{
					for (int i = 0; i < outgoing.Length; ++i)
					{
						outgoing[i]					= blackHole;
					}
				}
				#endregion Initialize output with black-hole events

				if ((EvtFilter.Cell & constraints) != 0)
				{
					for (int i = 0; i < fwConfig[0].Length; ++i)
					{
						int eventSlot				= (int)fwConfig[0][i];
						outgoing[eventSlot]			= incoming[eventSlot];
					}
				}

				if ((EvtFilter.Header & constraints) != 0)
				{
					for (int i = 0; i < fwConfig[1].Length; ++i)
					{
						int eventSlot				= (int)fwConfig[1][i];
						outgoing[eventSlot]			= incoming[eventSlot];
					}
				}

				if ((EvtFilter.Row & constraints) != 0)
				{
					for (int i = 0; i < fwConfig[2].Length; ++i)
					{
						int eventSlot				= (int)fwConfig[2][i];
						outgoing[eventSlot]			= incoming[eventSlot];
					}
				}

				if ((EvtFilter.Summary & constraints) != 0)
				{
					for (int i = 0; i < fwConfig[3].Length; ++i)
					{
						int eventSlot				= (int)fwConfig[3][i];
						outgoing[eventSlot]			= incoming[eventSlot];
					}
				}
		      
				return outgoing;
			}
		}

		public ExcelExporterImpl(UltraGridExporterHelper exportHelper, IResolveStyles exportResolver, FireExportEvent[] pfnOnEventMethods)
		{
			cursor									= new ExportCursor(0, 0);

			fireEvent								= pfnOnEventMethods;

			this.exportHelper						= exportHelper;
			this.resolver							= exportResolver;

			this.trailerHopper						= new Stack();

			this.mpfnProcessGridRow					= new ProcessRowDelegate(this.ProcessRow);

			this.deferHeader						= -1;
		}

		public ExcelExporterImpl(UltraGridExporterHelper exportHelper, IResolveStyles exportResolver, FireExportEvent[] pfnOnEventMethods, int startingRow, int startingCol)
		{
			cursor									= new ExportCursor(startingRow, startingCol);

			fireEvent								= pfnOnEventMethods;

			this.exportHelper						= exportHelper;
			this.resolver							= exportResolver;
			
			this.trailerHopper						= new Stack();
			
			this.mpfnProcessGridRow					= new ProcessRowDelegate(this.ProcessRow);
		
			this.deferHeader						= -1;
		}

		/// <summary>
		/// True for a group-by row, or for a band-0 row whose parent is a group-by row.
		/// </summary>
		private bool IsGroupByContext(UltraGridRow row)
		{
			return (row is GroupByRow) || ((0 == row.Band.Index) && (row.ParentRow is GroupByRow));
		}

		/// <summary>
		/// Group-by rows pass straight to ProcessRow. The first other row ends the deferral: if it
		/// has no parent and a header is pending, that band's header is written without a row, and
		/// the dispatcher returns to ProcessRow.
		/// </summary>
		private void ProcessRowGroupBy(UltraGridRow row, ProcessRowParams processRowParams)
		{
			// If no real data start export
			if (!(row is GroupByRow))
			{
				if (!row.HasParent && -1 != deferHeader)
				{
					this.header.ProcessRows(exportHelper, null, defaultLayout.Bands[deferHeader]);
				}

				this.mpfnProcessGridRow	= new ProcessRowDelegate(this.ProcessRow);
				deferHeader				= -1;
			}

			ProcessRow(row, processRowParams);
		}

		private void ProcessRow(UltraGridRow row, ProcessRowParams processRowParams)
		{
			bool oldTrailerPushed = false;

			// The helper's band, level and position are refreshed before any footer, header or
			// event reads them.
			exportHelper.lastBand	= row.Band;
			exportHelper.HierarchyLevel	= row.Level;

			exportHelper.currentPos.X = cursor.Column;
			exportHelper.currentPos.Y = cursor.Row;

			if (row.Level != cursor.OutlineLevel)
			{
				// Climbing out of deeper levels. When the trailing row's band shows footers, this
				// writes its footer unless it is a group-by row, and restores the outer level's
				// trailing row from the stack. oldTrailerPushed then stops the current row from
				// replacing that restored row further down.
				while (row.Level < cursor.OutlineLevel)
				{
					if ((null != footer) && (null != trailingRow) && (ShowMarginInfo.Yes == trailingRow.Band.ColFootersVisibleResolved))
					{
						if (!(trailingRow is GroupByRow) )
						{
							footer.ProcessRows(exportHelper, trailingRow, trailingRow.Band);
						}
						if (0 < trailerHopper.Count)
						{
							trailingRow			= (UltraGridRow)trailerHopper.Pop();
							oldTrailerPushed	 = true;
						}
					}
					cursor.Outdent();
				}

				if (row.Level > cursor.OutlineLevel)
				{
					// Descending one level per step. IsGroupBy is set before each Indent because
					// the cursor clears it after one use; in a group-by context the cursor then
					// skips the column-context change.
					for (int outline = cursor.OutlineLevel; outline < row.Level ; ++outline) 
					{
						cursor.IsGroupBy = this.IsGroupByContext(row);
						cursor.Indent();
					}
					
					if (!justPopped)
					{
						// Saves the outer level's trailing row so its footer can be written later.
						trailerHopper.Push(trailingRow);	
					}


					if (row is GroupByRow)
					{
						// A group-by row postpones its band's header and routes the following rows
						// through ProcessRowGroupBy.
						this.deferHeader		= row.Band.Index;
						this.mpfnProcessGridRow	= new ProcessRowDelegate(this.ProcessRowGroupBy);
					}
					else if (ShowMarginInfo.No != row.Band.ColHeadersVisibleResolved)
					{
						// Outside a group-by context the header is written for every row that
						// enters the level, but inside one only for the row at Index 0.
						if (0 == row.Index || !this.IsGroupByContext(row))
						{
							header.ProcessRows(exportHelper, row, row.Band);
						}
					}
				}
			}

			ExcelExportInitializeRowEventArgs initializeRowArgs	= new ExcelExportInitializeRowEventArgs(this.exportHelper, processRowParams, row);
			
			// Hidden rows should not be exported
			if (row.Hidden)
			{
				initializeRowArgs.SkipRow = true;
				initializeRowArgs.SkipDescendants = true;
			}

			// Slot 1 carries the InitializeRow event. Its handler can set skip and terminate
			// flags, which write through to processRowParams.
			fireEvent[1](initializeRowArgs);

			bool	continueExporting = (!initializeRowArgs.TerminateExport);
			processRowParams.SkipDescendants = initializeRowArgs.SkipDescendants;

			if (continueExporting)
			{
				// Realigns the cursor with the hierarchy level as it reads after the handler has
				// returned.
				exportHelper.HierarchyLevel = initializeRowArgs.CurrentOutlineLevel;
				if (exportHelper.HierarchyLevel != cursor.OutlineLevel)
				{
					if (exportHelper.HierarchyLevel < cursor.OutlineLevel)
					{
						for (int outlLevel = cursor.OutlineLevel; outlLevel > exportHelper.HierarchyLevel; --outlLevel)
						{
							cursor.Outdent();
						}
					}
					else
					{
						for (int outlineLevel = cursor.OutlineLevel; outlineLevel < exportHelper.HierarchyLevel; outlineLevel++)
						{
							cursor.IsGroupBy = this.IsGroupByContext(row);
							cursor.Indent();
						}
					}
				}

				if (!oldTrailerPushed)
				{
					trailingRow = row;
				}

				if (!initializeRowArgs.SkipRow)
				{
					// The row exporter receives only Row-category events, together with the header
					// and this object as its cell factory.
					ExportRow excelRow						= new ExportRow(EvtFirewall.Filter(fireEvent, EvtFilter.Row), header, this);
					
					excelRow.Cursor							= cursor;
					// A false return from ExportRowCells ends the export.
					processRowParams.TerminateExport		= !excelRow.ExportRowCells(exportHelper, defaultLayout, row);
				}

				// skipSiblings has 64 bits, so it can hold levels 0 to 63.
				exportHelper.skipSiblings[exportHelper.HierarchyLevel] = initializeRowArgs.SkipSiblings;
			}
		}
		/// <summary>
		/// Each cell receives only Cell-category events and the workbook of the current worksheet.
		/// </summary>
		ExportCell IExportCellFactory.CreateExportCell(ColumnDesc desc)
		{
			ExportCell cell							= new ExportCell(exportHelper.CurrentWorksheet.Workbook, EvtFirewall.Filter(fireEvent, EvtFilter.Cell), desc);
			return cell;
		}

		public void BeginExport(UltraGridLayout exportLayout, RowsCollection rows)
		{		
			defaultLayout							= exportLayout;

			// Resets the per-export state on the helper: sibling-skip flags for 64 levels and a
			// table of Excel formats per column.
			exportHelper.skipSiblings				= new BitArray(64, false);
			exportHelper.columnExcelFormats			= new Hashtable(64);
			exportHelper.lastBand					= exportLayout.Bands[0];

			// The header and the footer share one ColumnManager tied to this cursor, so both
			// follow the same outline level.
			ColumnManager	colManager				= new ColumnManager(exportLayout, resolver, cursor);

			header									= new ExportHeader(colManager, EvtFirewall.Filter(fireEvent, EvtFilter.Header), this);
			footer									= new ExportFooter(colManager, EvtFirewall.Filter(fireEvent, EvtFilter.Summary), this);
						
			// Slot 0 carries the begin event. A false result, or an empty row collection, means no
			// top header is written.
			bool		initDataRows				= fireEvent[0](new BeginExportEventArgs(exportHelper, exportLayout, rows));
			
			if (initDataRows && (0 < rows.Count))
			{
				UltraGridBand	baseLevel			= exportLayout.Bands[0];	//check if root level is GroupBy-layout
				if (ShowMarginInfo.No != baseLevel.ColHeadersVisibleResolved)
				{
					if (ViewType.OutlookGroupBy == exportLayout.ViewType)
					{
						// Defer step
						this.deferHeader		= 0;
						this.mpfnProcessGridRow	= new ProcessRowDelegate(this.ProcessRowGroupBy);
					}
					else
					{
						header.ProcessRows(exportHelper, null, baseLevel);
					}
				}
			}
		}

		public void ProcessGridRow(		UltraGridRow		row, 
										ProcessRowParams	processRowParams)
		{
			this.mpfnProcessGridRow(row, processRowParams);
		}

		public void EndExport(bool cancelled)
		{
			if (!cancelled)
			{
				UltraGridBand footerBand;

				// Closes each open level and outdents until level 0. For each level it writes the
				// footer when the band of the footer's current column shows footers and the
				// trailing row is not a group-by row, then pops the outer trailing row.
				while (0 < cursor.OutlineLevel)
				{
					if (null != footer.CurrentColumn)
					{
						footerBand = footer.CurrentColumn.Key.Band;
						if (ShowMarginInfo.Yes == footerBand.ColFootersVisibleResolved)
						{
							if (!(trailingRow is GroupByRow) )
							{
								footer.ProcessRows(exportHelper, trailingRow, footerBand);
							}
							if (0 < trailerHopper.Count)
							{
								trailingRow			= (UltraGridRow)trailerHopper.Pop();
							}
						}

					}
					cursor.Outdent();
				}

				// The level-0 footer uses the trailing row, or, if that row belongs to a deeper
				// band, its nearest ancestor in the footer's band.
				if (null != footer.CurrentColumn)
				{
					footerBand = footer.CurrentColumn.Key.Band;
					if (ShowMarginInfo.Yes == footerBand.ColFootersVisibleResolved && null != trailingRow && !(trailingRow is GroupByRow))
					{
						UltraGridRow useRow			= trailingRow;
						while (useRow.Band.Index != footerBand.Index && useRow.ParentRow != null)
						{
							useRow					= useRow.ParentRow;
						}

						footer.ProcessRows(exportHelper, useRow, footerBand);
					}
				}
			}

			// Flushes the region of every column in the header's current set and in all the sets
			// below it.
			if (null != header && null != header.CurrentColumn)
			{
				ColumnDesc	probe					= header.CurrentColumn;
				ColumnSet	cs						= probe.Container;
				while (null != cs)
				{
					for (int probeIndex = 0, probeLimit = cs.Count; probeIndex < probeLimit; ++probeIndex)
					{
						probe						= cs[probeIndex];
						if (null != probe.Region)
						{
							probe.Region.Flush();
						}
					}
					cs							= cs.Lower;
				}
			}

			// Slot 15 carries the end event, which is raised even when the export was cancelled.
			fireEvent[15](new EndExportEventArgs(exportHelper, cancelled));
		}
	}
}
