/*
 * Builds one ColumnSet of visible columns per grid band, links the sets parent to child, and
 * tracks which set applies as the export cursor moves between outline levels. The cursor's
 * IndentChanged event switches the current set. CurrentColumn maps the cursor's column through
 * that set's depth to a column description.
 */
using System;
using System.Collections;
using System.Web.UI;
using Infragistics.Shared;
using Infragistics.WebUI.UltraWebGrid;

namespace Infragistics.WebUI.UltraWebGrid.ExcelExport
{
	internal class ColumnManager : IDescribeColumnSet
	{
		private IndentChangedEventHandler	fnIndentChanged;
		private Hashtable					columnInfo;
		private ExportCursor				mCursor;
		private ColumnSet					currentColumns;

		public ColumnManager(UltraGridLayout exportLayout, IResolveStyles resolver, ExportCursor cursor)
		{
			// Created before the Cursor assignment below, because that setter subscribes this
			// handler.
			fnIndentChanged = new IndentChangedEventHandler(this.ChangeColumnContext);
			this.Cursor = cursor;

			columnInfo = new Hashtable();

			GatherColumnInfo(exportLayout, resolver);

			currentColumns = columnInfo[0] as ColumnSet;
		}

		protected virtual void GatherColumnInfo(UltraGridLayout exportLayout, IResolveStyles resolver)
		{
			ColumnSet columns = null;
			ColumnSet oldColumns = null;

			// Every band gets a set chained to the previous one. Only sets with at least one
			// visible column are stored under their band index, so a lookup for a band with no
			// visible columns returns null.
			for (int scan = 0; scan < exportLayout.Bands.Count; scan++)
			{
				oldColumns = columns;

				UltraGridBand band = exportLayout.Bands[scan];
				int columnCount = band.Columns.Count;

				columns = new ColumnSet(oldColumns, columnCount);

				if (null != oldColumns)
				{
					oldColumns.Lower = columns;
				}

				for (int i = 0; i < columnCount; ++i)
				{
					UltraGridColumn column = band.Columns[i];
					if (column.Hidden)
					{
						continue;
					}
					columns.Add(new ColumnDesc(resolver, band.Columns[i]));
				}
				
				if (0 < columns.Count)
				{
					columnInfo.Add(band.Index, columns);
				}
			}
		}
		/// <summary>
		/// Treats the new indent level as a band index. An unknown level leaves no current set, so
		/// CurrentColumn becomes null and Count becomes 0.
		/// </summary>
		protected virtual void ChangeColumnContext(object sender, IndentChangedEventArgs e)
		{
			currentColumns = columnInfo[e.NewIndent] as ColumnSet;
		}

		public ColumnDesc CurrentColumn
		{
			get
			{
				if (null != currentColumns)
				{
					// Example: with StartingColumn 2, cursor column 5 and a set of Depth 1, the ID
					// is 3 and selects list entry 2.
					return currentColumns[new ColumnSet.ColumnIndex(mCursor.Column - mCursor.StartingColumn)];
				}					

				return null;
			}
		}

		public ExportCursor Cursor
		{
			get 
			{
				return mCursor;
			}
			// Moves the IndentChanged subscription from the old cursor to the new one, so only the
			// current cursor drives the column context.
			set
			{
				ExportCursor oldCursor = mCursor;

				mCursor = value;

				if (oldCursor != mCursor)
				{
					if (null != oldCursor)
					{
						oldCursor.IndentChanged -= fnIndentChanged;
					}

					if (null != mCursor)
					{
						mCursor.IndentChanged += fnIndentChanged;
					}
				}
			}
		}

		public int Count
		{
			get
			{
				if (null != currentColumns)
				{
					return currentColumns.Count;
				}

				return 0;
			}
		}
	}
}
