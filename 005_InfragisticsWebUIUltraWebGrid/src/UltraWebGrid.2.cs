namespace Infragistics.WebUI.UltraWebGrid
{
	#region Using directives
    using Infragistics.WebUI.Design;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Xml;
    using Infragistics.WebUI.Shared;
    using Infragistics.WebUI.CalcEngine;

	#endregion // Using directives


    #region UltraWebGrid

	/// <summary>
	/// Renders a table-like control with rows/bands/cells/columns and provides a rich API to access all UI capabilities.
	/// </summary>
    public partial class UltraWebGrid : BaseDataList , IPostBackDataHandler , 
                    IPostBackEventHandler, IUltraLicensedComponent,
                    INamingContainer ,IGetClientSideEvents ,
                    IPlugInConsumer,
                    IProvideDesignTimeHtml ,
                    ICanEditNavBar , Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization, IUltraCalcParticipant,
					IResolveStyles
    {
		#region Internal

        #region ProcessChanges

        /// <summary>
        /// Applies client-side grid changes in two passes over the same StateChanges list. With
        /// fireEvents false, each change is written into the grid, and its prior value is kept in
        /// OldValue with Applied set to true. With fireEvents true, the server event for each
        /// applied change is raised, and when the handler reports it handled or cancelled the
        /// change, the saved OldValue is put back. The first pass must run before the second,
        /// because the second pass reads the OldValue, Applied and Tag that the first pass stored.
        /// </summary>
        internal void ProcessChanges(StateChanges stateChanges, bool fireEvents)
        {   
            if (stateChanges.Count == 0)return;
            ArrayList updatedRows = null;
            ArrayList datasetUpdatedRows = null;

            // The per-row snapshot lists are only built when an UpdateRow or UpdateRowBatch
            // handler exists. Otherwise updatedRows stays null, and the cell branch stops before
            // the snapshot step.
            if (fireEvents && (UpdateRowHandled() || UpdateRowBatchHandled()))
            {
                updatedRows = new ArrayList();
                datasetUpdatedRows = new ArrayList();
            }

            this.EnsureChildControls();

            StateChange		change;

            UltraGridRow	row;
            UltraGridCell	cell;
            UltraGridColumn	col;

            for (int i = 0; i < stateChanges.Count; i++)
            {
                change	= stateChanges[i];
                row		= null;
                cell	= null;
                col		= null;

                //resolve row, cell, column if needed
                if (change.Type.IndexOf("Cell") >= 0)
                {
                    // In the event pass, a cell that the apply pass stored in Tag is reused
                    // instead of being resolved again from the level string. Resolving it again
                    // could point to a different cell after rows were added, deleted, sorted or
                    // moved in the meantime.
                    if (fireEvents && change.Tag != null)
                        cell = change.Tag as UltraGridCell;

                    if (cell == null)
                        cell = this.ResolveCellLevel(change.Level);

                    // A change whose cell, column or row no longer resolves is skipped silently
                    // rather than aborting the whole batch.
                    if (cell == null)continue;

                    row		= cell.Row;
                    col		= cell.Column;
                }
                else if (change.Type.IndexOf("Column") >= 0)
                {
                    col	= ResolveColumnLevel(change.Level);
                    if (col == null)continue;
                }
                else if (change.Type == "AddedRows")
                {
                    //do nothing
                }
                else if (change.Type == "DeletedRows" && change.Applied)
                {
                    //do nothing
                }
                else if (change.Level != null && change.Level.Length > 0)
                {
                    row = ResolveRowLevel(change.Level);
                    if (row == null)
                    {
                        //firefox
                        if (change.Type == "ExpandedRows" && change.Level != null && change.Level.Length > 0 && IsXmlHttpRequest)
                        {
						            string[] strRowLevels = change.Level.Split('_');

                            rowToExpand = new int[strRowLevels.Length];
                            for (int k = 0; k < rowToExpand.Length; k++)
							              {
								              rowToExpand[k] = Int32.Parse(strRowLevels[k]);
							              }
						          }
                        continue;
                    }
                }

                switch(change.Type) 
                { 
                    case "PageChanged":
                        // The page number is narrowed to Int16, so a value outside the Int16 range
                        // makes the conversion throw.
                        int pc = Convert.ToInt16(change.Value);
                        int oldPageIndex = lo.Pager.CurrentPageIndex;
                        if (fireEvents && lo.Pager.AllowPaging)
                        {
                            lo.Pager.CurrentPageIndex = pc;
                            // bInsidePageChange is held true only while the page-change handler
                            // runs. On the cancel path, the page index is restored and the flag is
                            // cleared before continuing.
                            this.bInsidePageChange = true;
                            // With automatic load-on-demand, the current rows are cleared before
                            // the event so the new page can load fresh.
                            if (lo.LoadOnDemand == LoadOnDemand.Automatic)
                                lo.Rows.Clear();

                            if ( this.OnPageIndexChanged(pc, oldPageIndex ))
                            {
                                this.bInsidePageChange = false;
                                lo.Pager.CurrentPageIndex = oldPageIndex;
                                continue;
                            }
                            this.bInsidePageChange = false;

							// The page index is read back after the handler because the handler
							// may have changed it. It is saved around ResetRowsOld and written
							// again afterwards so the reset cannot lose it.
							pc = lo.Pager.CurrentPageIndex;
                            this.ResetRowsOld();
							lo.Pager.CurrentPageIndex = pc;
                            if (lo.EnableInternalRowsManagement)
                                this.PerformGroupRows();

                            // Firing this event was causing exceptions server-side because we didn't expect the calling code to 
                            // clear out existing rows.
                            if (lo.EnableInternalRowsManagement || this.OnInitializeDataSource() || (lo.LoadOnDemand == LoadOnDemand.Xml))         
                                break;

                            this.DataBind();
                        }

                        break;
                    case "ExpandedRows":
                        if (fireEvents)
                        {
                            // `continue` here skips every later step for this change, not just the
                            // expand.
                            if (!change.Applied)
                                continue;

                            // A cancelled expand collapses the row again. Otherwise the children
                            // are loaded on demand.
                            if ( this.OnExpandRow( row ) )
                            {
                                row.Expanded = false;
                                break;
                            }

                            this.OnDemandLoad(row);
                        }
                        else
                        {
                            // A row that is already expanded is not marked Applied, so no
                            // ExpandRow event is raised for it in the event pass.
                            if (row.Expanded)continue;

                            row.Expanded = true;
                            // When rows are loaded on demand, expanding a row forces a rebind so
                            // its children get populated.
                            if (this.DisplayLayout.LoadOnDemand == LoadOnDemand.Automatic || lo.LoadOnDemand == LoadOnDemand.Xml)
                                this.needDataBind = true;
                            change.Applied	= true;
                        }

                        break;
                    case "CollapsedRows":
                        if (fireEvents && change.Applied)
                        {
                            if (change.Applied && this.OnCollapseRow(row) )
                                row.Expanded = true;
                        }
                        else
                        {
                            if (!row.Expanded)continue;

                            row.Expanded	= false;
                            if (this.DisplayLayout.LoadOnDemand == LoadOnDemand.Automatic)
                                this.needDataBind = true;
                            change.Applied	= true;
                        }

                        break;
                    case "SelectedRows":

                        if (fireEvents)
                        {
                            // Only a selection to "true" counts. The flag collects many changes
                            // into a single selection-changed notification, raised elsewhere.
                            if (change.Applied && change.Value == "true")
                                selRowsChanged = true;
                        }
                        else
                        {
                            // An item that is already selected is left unapplied, so it does not
                            // add to the selection-changed flags.
                            if (row.Selected)continue;

                            row.Selected	= true;
                            change.Applied	= true;
                        }
                        break;
                    case "SelectedColumns":

                        if (fireEvents)
                        {
                            if (change.Applied && change.Value == "true")
                                selColsChanged = true;
                        }
                        else
                        {
                            if (col.Selected)continue;

                            col.Selected	= true;
                            change.Applied	= true;
                        }
                        break;
                    case "SelectedCells":
                        
                        if (fireEvents)
                        {
                            if (change.Applied && change.Value == "true")
                                selCellsChanged = true;
                        }
                        else
                        {
                            if (cell.Selected)continue;

                            cell.Selected	= true;
                            change.Applied	= true;
                        }
                        break;
                    case "ResizedColumns":
                        if (fireEvents && change.Applied)
                        {
                            // The handler receives the new width. If it cancels, the width saved
                            // during the apply pass is restored.
                            if (change.Applied && this.OnColumnSizeChange( col, col.Width))
                                col.Width = (Unit)change.OldValue;
                        }
                        else
                        {
                            // The old size is captured before it is overwritten. The change is
                            // marked Applied only when the parsed pixel size really differs, so a
                            // no-op resize raises no event.
                            change.OldValue	= col.Width;
                            col.Width		= int.Parse(change.Value);
                            if (col.Width != (Unit)change.OldValue)change.Applied	= true;
                        }
                        break;
                    case "ResizedRows":
                        if (fireEvents && change.Applied)
                        {
                            if (change.Applied && this.OnRowSizeChange( row ))
                                row.Height = (Unit)change.OldValue;
                        }
                        else
                        {
                            change.OldValue	= row.Height;
                            row.Height		= int.Parse(change.Value);
                            if (row.Height != (Unit)change.OldValue)change.Applied	= true;
                        }
                        break;
                    case "ChangedCells":
						{
							if ( fireEvents )
							{
								if ( change.Applied )
								{
									// The update events fire only when this change is still the
									// cell's CurrentCellChange. When several edits of one cell
									// arrive in one round-trip, each one replaces
									// CurrentCellChange, so only the last one raises UpdateCell.
									if (	change.OldValue != null &&
										cell.CurrentCellChange != null &&
										cell.CurrentCellChange == change )
									{
										// Because OldValue is known to be non-null here, the
										// null/null test can never be true. The effective
										// condition is that OldValue differs from the cell's
										// value.
										if ( change.OldValue == null && cell.Value == null || 
											 change.OldValue.Equals(cell.Value) == false )
										{
											bool bPrevDataChanged = cell.DataChanged;
											DataChanged			rowPrevDataChange = cell.Row.DataChanged;

											// Temporarily set the flags to true to allow the
											// UI to pull the previous value which may
											// require the update in the UI

											//	Ensure on a secondary page that the row
											//	DataChanged flag is not cleared due to
											//	the temporary updates

											if( rowPrevDataChange == DataChanged.None )
												rowPrevDataChange = DataChanged.Modified;
												
											cell.DataChanged = true;
											cell.Row.DataChanged = rowPrevDataChange;

											//	Update row fires for every cell apparently
											//	not a row
											//	I think this is because of a bug that exists
											//	where more than one cell is checked in an
											//	inserted row, when it should only be checked once
											//	This also leaves UpdateCell notification hanging
                                            OnUpdateCell(cell, change.OldValue);

                                            OnUpdateCellBatch(cell, change.OldValue);

                                            // if the values are different set the gridUpdated flag so that WG will
                                            // fire UpdateData to the bound datasource
											if (change.OldValue != cell.Value)
                                                gridUpdated = true;

											// Only retore the flags if the values are not different
											// otherwise we need the changed flags to cause
											// updates to occur
											if (	change.OldValue == null && cell.Value == null ||
													change.OldValue.Equals(cell.Value) == true )
											{
												cell.DataChanged = bPrevDataChanged;
												cell.Row.DataChanged = rowPrevDataChange;
											}

										}
									}

									// Templated cells are rebound so their template controls show
									// the value as it stands after the events.
									if ( cell.Column is TemplatedColumn )
									{
										TemplatedColumn templatedColumn = (TemplatedColumn)cell.Column;
										if ( templatedColumn.CellTemplate != null &&
											cell.CellItemIndex != -1 &&
											templatedColumn.CellItems != null &&
											templatedColumn.CellItems.Count > cell.CellItemIndex )
										{
											((System.Web.UI.Control)templatedColumn.CellItems[cell.CellItemIndex]).DataBind();
										}
									}

									// Snapshots of row contents before the edit are kept one per
									// row. updatedRows and datasetUpdatedRows are parallel lists,
									// so index j in one matches index j in the other.
									if ( updatedRows == null )
										break;

									int j = 0;
									for ( j = 0; j < updatedRows.Count; j++ )
									{
										// If the row already has a snapshot, the before-value of
										// this column is added to that existing snapshot instead
										// of creating a second one.
										if ( (UltraGridRow)updatedRows[j] == cell.Row )
										{
											((UltraGridRow)datasetUpdatedRows[j]).Cells[cell.Column.Index].Value = change.OldValue;
											break;
										}
									}

									if ( j != updatedRows.Count )break;

									updatedRows.Add(cell.Row);
									// A new snapshot row has empty cells except for the edited
									// column. Columns that were never edited therefore stay null
									// in rowbefore.
									UltraGridRow dgr = new UltraGridRow();
									dgr.setParentCollection(cell.Row.ParentCollection);
									for ( j = 0; j < cell.Row.Cells.Count; j ++ )
									{
										dgr.Cells.Add();
									}

									dgr.Cells[cell.Column.Index].Value = change.OldValue;
									datasetUpdatedRows.Add(dgr);

									break;
								}

								break;
							}

							// Apply pass: OldValue holds the value before the edit. The client
							// sends "%01" to mean a null value, and it becomes an empty string
							// before parsing.
							change.OldValue	= cell.Value;
                            //we are setting the flag to %01 to indicate to the UI
                            //    that this cell really should have a NULL value.  No text
                            //    being displayed indicates that this is still as the default
                            //    constructor is setting it once it is deserialized.  I know
                            //    this is a hack but not sure if the XRI team could determine
                            //    whether or not the value should actually be DBNull or not in
                            //    the serialized object.  The reformatted string is necessary for
                            //    the subsequent call but this code segment will send back an empty
                            //    string to the previous call which leaves the before value in place
                            //    on the cells even though the intention was to make it NULL.
                            if( change.Value == "%01" ) change.Value = "";

                            if( change.Value != null && change.Value.Length > 0 )
                                change.Value = RenderDHTMLGrid.UrlDecode(change.Value.Replace("+", "%2B"));
                            
                            // SetCellValue can be called by outside classes as well.

                            bool rep = true;
                            bool bCellForConverting = false;

                            // Values are always parsed with en-US culture, whatever the page
                            // culture is. For merged-cell columns, the loop carries the new value
                            // down into each following row whose cell held the same old value. For
                            // example, rows 3 to 5 all holding "A" are all set when row 3 is
                            // edited.
                            while(rep && bCellForConverting == false)
                            {
                                bCellForConverting = !SetCellValue(cell, change.Value, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                rep = false;

                                if (cell.Column != null)
                                {
                                    if (cell.Column.MergeCells !=null && cell.Column.MergeCells == true &&
                                        row.NextRow != null && row.DataChanged != DataChanged.Added)
                                    {
                                        // In an OutlookGroupBy view, `continue` leaves rep false
                                        // and ends the loop, so merging does not reach past
                                        // expandable group rows.
                                        if (lo.ViewType == ViewType.OutlookGroupBy && row.HasChildRows && row.Band.ExpandableResolved != Expandable.No)
                                            continue;

                                        object cellValue = row.ParentCollection[row.Index + 1].Cells[cell.Column.Index].Value;
                                        if ((cellValue == null && change.OldValue == null || 
                                           (change.OldValue != null && change.OldValue.Equals(cellValue) )))
                                        {
                                            cell = row.NextRow.Cells[cell.Column.Index];
                                            row = row.NextRow;
                                            rep = true;
                                        }
                                    }
                                }
                            }

                            // When SetCellValue returns false the change is skipped and stays
                            // unapplied, so no update event is raised for it.
                            if (bCellForConverting == true)
                                continue;

                            if ( cell.Value == null )
							{
								if ( change.OldValue != null )
									change.Applied	= true;
							}
							else if ( cell.Value.Equals(change.OldValue) == false )
								change.Applied	= true;

                            // Tag holds the edited cell for the event pass. For merged cells this
                            // is the last row the value was carried to.
                            if (change.Applied)
								change.Tag		= cell;

							// IMPORTANT
							// Now Set Current Cell Change to only
							// the change that is currently being signalled
							// by the client for this round-trip
							cell.CurrentCellChange= change;
						}
						break;
                    case "AddedRows":

                        if (fireEvents )
                        {
                            // FireEvent false lets an applied add or delete go without events. A
                            // cancelled add removes the row that the apply pass inserted.
                            if (!change.Applied || !change.FireEvent)
                                break;
                            
                            UltraGridRow r = (UltraGridRow)change.OldValue;
                            if (r == null || r.ParentCollection == null)break;
                            bool addHandled = false;

                            addHandled = this.OnAddRow( r );
                            // The batch handler is asked only when OnAddRow did not report the add
                            // as handled.
                            if (!addHandled)
                                addHandled = this.OnAddRowBatch( r );
                            if (addHandled)
                            {
                                r.ParentCollection.Remove(r);
                            }
                            else
                                gridUpdated = true;

                            break;
                        }

                        // Apply pass: the level is the path to the new row. Every part except the
                        // last walks down the parent rows, and the last part is not used here.
                        row = new UltraGridRow( lo.IsTrackingViewState );
                        string[]			rows;
                        RowsCollection		rs;

                        int pageoffset = 0;

                        rows = change.Level.Split('_');
                        rs = lo.Rows;

                        // since we are paging client side and we are using the internal auto-page management
                        // feature the offset we have to apply should only applied on the first page of data rows
                        if( lo.EnableInternalRowsManagement && lo.Pager.AllowPaging && lo.Pager.CurrentPageIndex > 1 )
                            pageoffset = (lo.Pager.CurrentPageIndex-1) * lo.Pager.PageSize;

                        for(int j = 0; j < rows.Length - 1; j++)
						{
							rs = rs[ int.Parse(rows[j]) + pageoffset ].Rows;
                            pageoffset = 0;
						}
                        row.setParentCollection(rs);

                        // A row added in any band except the last gets the next band for its
                        // children.
                        if(rs.Band.Index < lo.Bands.Count - 1)
                            row.Rows.Band = lo.Bands[rs.Band.Index + 1];

                        UltraGridCell colItem;
                        for( int j = 0, jmax = rs.Band.Columns.Count; j < jmax; j ++ )
                        {                            
                            colItem = new UltraGridCell();
                            row.Cells.Add(colItem);
                            // Each new cell starts at its column default and is flagged as
                            // changed, so the row is saved as an insert.
                            colItem.Value = colItem.Column.DefaultValue;
                            colItem.DataChanged = true;
                        }

                        row.DataChanged = DataChanged.Added;

                        // With internal paging, a top-level row is inserted at the index
                        // CurrentPageIndex * PageSize while that index is still within the
                        // collection. Otherwise it is appended.
                        if (rs.Band.Index == 0 && lo.EnableInternalRowsManagement && lo.Pager.AllowPaging &&
                            lo.Pager.CurrentPageIndex * lo.Pager.PageSize < rs.Count)
                            rs.Insert(lo.Pager.CurrentPageIndex * lo.Pager.PageSize, row, true);
                        else
                            rs.Add( row, true, false );
                        // The new row itself is kept in OldValue so the event pass can remove it
                        // again if the add is cancelled.
                        change.OldValue = row;
                        change.Applied	= true;
                        break;
                    case "DeletedRows":

                        if (fireEvents)
                        {
                            // The Deleted state is set for the duration of the events. A cancelled
                            // delete restores the old state and puts the row back at the index
                            // recorded in Value.
                            if (!change.Applied || !change.FireEvent)break;

                            row = (UltraGridRow)change.OldValue;

                            if (row == null)break;
                            DataChanged oldDataChanged = row.DataChanged;
                            row.DataChanged = DataChanged.Deleted;
                            bool deleteHandled = false;

                            deleteHandled = this.OnDeleteRow(row, int.Parse(change.Value));
                            if (!deleteHandled)
                                deleteHandled = this.OnDeleteRowBatch(row, int.Parse(change.Value));

                            if (deleteHandled)
                            {
                                row.DataChanged = oldDataChanged;

                                //	Re-insert if the row added was not
                                //	deleted
                                int nIndex = int.Parse(change.Value);
                                row.ParentCollection.Insert(nIndex, row, true);
                            }
                            else
                                gridUpdated = true;

                            break;
                        }

                        // Active and selected references to the row are cleared before it is
                        // removed, so they cannot point to a detached row.
                        if (lo.ActiveRow == row)lo.ActiveRow = null;
                        if (lo.ActiveCell != null && lo.ActiveCell.Row == row)lo.ActiveCell = null;
                        if (lo.SelectedRows.Contains(row))
                            lo.SelectedRows.Remove(row);
                        change.OldValue		= row;
                        change.Value		= row.Index.ToString();

                        RowsCollection par	= row.ParentCollection;
                        par.Remove(row, true);
                        // The parent is assigned again after removal, so the row keeps a
                        // ParentCollection to be re-inserted into if the delete is cancelled.
                        row.setParentCollection(par);

                        // Group-by rows left empty are removed, walking upward until a group that
                        // is not empty or an owner that is not a group-by row is reached.
                        while( par.Count == 0 )
                        {
                            row = (UltraGridRow)par.Owner;
                            if (row == null || !(row is GroupByRow))
                                break;                            
                            par = row.ParentCollection;
                            row.ParentCollection.Remove(row);
                        }

                        change.Applied	= true;

                        break;
                    case "SortedColumns":
                        // The calc manager is detached while sorting and reattached at the end.
                        // The event-pass branch reattaches it before leaving through `break`.
                        IUltraCalcManager calcManager = null;
						
						if (lo.HasCalcReference)
						{
							calcManager = this.CalcManager;
                            this.CalcManager = null;
						}

                        if (fireEvents)
                        {
                            if (change.Applied)
                            {
                                UltraGridColumn cc	= col;
								// Consecutive SortedColumns changes are merged into one SortColumn
								// event for the last column. i moves past the merged entries, and
								// the event uses the last entry's Value.
								while (col != null)
								{
									cc		= col;
									col		= null;
									if ( i < stateChanges.Count - 1 && stateChanges[ i+1 ].Type == "SortedColumns" )
									{
										i++;
										change = stateChanges[i];
										col = ResolveColumnLevel(change.Level);
									}
								}

                                if ( OnSortColumn( cc == null ? -1 : cc.Band.Index, 
                                                    cc == null ? -1 : cc.Index, 
                                                    RenderDHTMLGrid.UrlDecode(change.Value).StartsWith("false")) )
                                {
                                    // Cancel: every band's sort is cleared, leaving Disabled
                                    // indicators as they are, and then the sort saved before the
                                    // apply pass is restored.
                                    for (int j = 0; j < lo.Bands.Count; j++)
                                    {
                                        for (int k = 0; k < lo.Bands[j].SortedColumns.Count; k++)
                                        {
                                            if ( lo.Bands[j].SortedColumns[k].SortIndicator != SortIndicator.Disabled )
                                                lo.Bands[j].SortedColumns[k].SortIndicator = SortIndicator.None;

                                        }
                                        lo.Bands[j].SortedColumns.Clear();
                                    }

                                    ArrayList ssc	= (ArrayList)change.OldValue;
                                    for (int j = 0; j < ssc.Count; j++)
                                    {
                                        ((UltraGridColumn)((Pair)ssc[j]).First).SortIndicator = (SortIndicator)((Pair)ssc[j]).Second;
                                        ((UltraGridColumn)((Pair)ssc[j]).First).Band.SortedColumns.Add( (UltraGridColumn)((Pair)ssc[j]).First );
                                    }

                                    // With XML load-on-demand and a rows range, the rows are
                                    // dropped so that the rebind uses the restored sort.
                                    if (lo.LoadOnDemand == LoadOnDemand.Xml && lo.RowsRange > 0)lo.Rows.Clear();

                                    if (lo.Rows.Count == 0 && !this.OnInitializeDataSource())
                                        this.DataBind();
                                }
                            }
                            if (calcManager != null)
                                this.CalcManager = calcManager;
                            break;
                        }

                        ArrayList sscols	= new ArrayList();
                        // Saves the non-group-by sorted columns of every band with their
                        // indicators. The group-by columns are taken to sit at the front of
                        // SortedColumns, so scanning stops at the first column that is not
                        // group-by.
                        for (int k = 0; k < this.Bands.Count; k++)
                            if (this.Bands[k].SortedColumns.Count > 0)
                            {
                                int n;
                                for (n = 0; n < this.Bands[k].SortedColumns.Count; n++)
                                {
                                    if ( false == this.Bands[k].SortedColumns[n].IsGroupByColumn )
                                        break;
                                }
                                for (; n < this.Bands[k].SortedColumns.Count; n++)
                                    sscols.Add(new Pair(this.Bands[k].SortedColumns[n], this.Bands[k].SortedColumns[n].SortIndicator));
                            }

                        change.OldValue = sscols;

                        while (col != null) 
                        { 
                            // Value has the form "keep:indicator". When keep is false, the band's
                            // trailing sorted columns that are not group-by are dropped before
                            // this column is added.
                            string[] autoSort = RenderDHTMLGrid.UrlDecode(change.Value).Split(':');

                            bool keepExistingSortedColumns = Boolean.Parse(autoSort[0]);
                            int sortIndicator = Int32.Parse(autoSort[1]);

                            if (keepExistingSortedColumns == false)
                            {
                                // Remove last sorted column if it is not last sorted column.
                                while (col.Band.SortedColumns.Count > 0 && 
                                    // We never remove group-by'ed and summarized columns.
                                    col.Band.SortedColumns[col.Band.SortedColumns.Count - 1].IsGroupByColumn == false )
                                { 
                                    UltraGridColumn scol = col.Band.SortedColumns[col.Band.SortedColumns.Count - 1];
                                    // Fix disabling effect on the lastsorted column.
                                    if ( scol.SortIndicator != SortIndicator.Disabled )
                                        scol.SortIndicator = SortIndicator.None;
                                    col.Band.SortedColumns.Remove(scol);
                                }
                            }

                            col.Band.SortedColumns.Add(col);
                            col.SortIndicator	= (SortIndicator)sortIndicator;
                            
                            if (col.IsBound)
                            {
                                // For bound columns a data-source sort expression is built up, for
                                // example "Name,Age DESC".
                                col.Band.sortOrder += ( col.Band.sortOrder.Length == 0 ? "" : ",") + col.BaseColumnName + 
                                                ( col.SortIndicator == SortIndicator.Descending ? " DESC" : "" );
                            }
                            change.Applied = true;
                            col = null;
                            // The following SortedColumns entries are taken in here as well, so
                            // the whole multi-column sort is applied once and rebound once.
                            if( i < stateChanges.Count - 1 && stateChanges[i + 1].Type == "SortedColumns"  )
                            {
                                col = ResolveColumnLevel(stateChanges[ i + 1 ].Level);
                                i++;
                            }
                        }

                        if (lo.LoadOnDemand == LoadOnDemand.Xml && lo.RowsRange > 0)lo.Rows.Clear();


                        // When the rows are kept, regrouping on the existing rows takes the place
                        // of a rebind.
                        if ((lo.LoadOnDemand == LoadOnDemand.Xml && lo.RowsRange > 0) ||
							lo.Rows.Count == 0 && !this.OnInitializeDataSource())
                            this.DataBind();
                        else
                            this.PerformGroupRows();

                        change.Applied = true;

                        if (calcManager != null)
                            this.CalcManager = calcManager;

                        break;
                    case "ScrollLeft":
                        // Scroll positions are only stored during the apply pass and raise no
                        // events.
                        if (fireEvents)continue;
                        lo.scrollLeft	= int.Parse(change.Value);
                        break;
                    case "ScrollTop":
                        if (fireEvents)continue;
                        lo.scrollTop	= int.Parse(change.Value);
                        break;
                    case "ActiveCell":
                        if (fireEvents)
                        {
                            if (change.Applied)
                            {
                                // If ActiveCellChange is cancelled, the previous active cell is
                                // restored. Otherwise, a move to a different row also raises
                                // ActiveRowChange, and cancelling that restores the old cell too.
                                if ( this.OnActiveCellChange(cell) )
                                {
                                    lo.ActiveCell = (UltraGridCell)change.OldValue;
                                }
                                else if ( (change.OldValue == null && cell != null) || 
                                    ((UltraGridCell)change.OldValue).Row != lo.ActiveRow )
                                {
                                    if ( this.OnActiveRowChange( cell.Row ) )
                                        lo.ActiveCell = (UltraGridCell)change.OldValue;
                                }
                            }
                        }
                        else
                        {
                            if (lo.ActiveCell == cell)continue;
                            change.OldValue	= lo.ActiveCell;
                            lo.ActiveCell	= cell;
                            change.Applied  = true;
                        }
                        break;
                    case "ActiveRow":
                        if (fireEvents)
                        {
                            if (change.Applied)
                            {
                                // When a cell was active, activating a row first raises
                                // ActiveCellChange with null. Cancelling it, or cancelling
                                // ActiveRowChange, restores the previous active row.
                                if (lo.ActiveCell != null && this.OnActiveCellChange( null ) )
                                {
                                    lo.ActiveRow = (UltraGridRow)change.OldValue;
                                }
                                else if ( this.OnActiveRowChange( row ) )
                                    lo.ActiveRow = (UltraGridRow)change.OldValue;
                            }

                        }
                        else
                        {
                            // Reactivating the row that is already active only clears the active
                            // cell, and it is not marked Applied.
                            if (lo.ActiveRow != row)
                            {
                                change.OldValue	= lo.ActiveRow;
                                change.Applied	= true;
                            }
                            else
                            {
                                lo.ActiveCell	= null;
                            }
                            lo.ActiveRow	= row;
                        }

                        break;
                    case "ColumnGroup":
                        // Value starts with "group" or something else, which means ungroup,
                        // followed by fields separated by ':'. The samples further down show the
                        // "group" layout.
                        string[] sscc		= RenderDHTMLGrid.UrlDecode(change.Value).Split(':');
                        UltraGridBand ssb	= col.Band;

                        if (fireEvents)
                        {
                            if (change.Applied)
                            {
                                if (sscc[0].Equals("group") )
                                {
                                    // Raising the column group change event happens between OnPreRender and renderig
                                    // and sets the flag INDIRECTLY. OnRearanageRows is called inside OnPreRender before RenderContentTable
                                    // where the rows that need to be grouped by are pulled out of the arraylist. We have to below set the
                                    // flag before firing the event. If it is somehow not set, exceptions can occur.
                                    //

                                    if ( !OnGroupColumn(col) )
                                        break;

                                    ArrayList	ssoldprop	= (ArrayList)change.OldValue;
                                    int			ssp			= (int)ssoldprop[0];
                                    int			ssi			= (int)ssoldprop[1];
                                    HeaderClickAction ssh	= (HeaderClickAction)ssoldprop[2];
                                    SortIndicator ssd		= (SortIndicator)ssoldprop[3];

                                    col.IsGroupByColumn	= false;

                                    if (lo.Pager.AllowPaging)
                                        lo.Pager.CurrentPageIndex = ssp;

                                    if (ssi != -1)
                                        ssb.SortedColumns.Insert( ssi, col );

                                    col.HeaderClickAction	= ssh;
                                    col.SortIndicator		= ssd;

                                    // Without internal rows management, needPerformGroupRows is
                                    // cleared so that OnPreRender does not regroup the undone
                                    // grouping.
                                    if (lo.EnableInternalRowsManagement == false)
                                        needPerformGroupRows = false;
                                }
                                else
                                {
                                    if (!OnUnGroupColumn(col))
                                        break;

                                    int ssoldprop = (int)change.OldValue;
                                    if (lo.Pager.AllowPaging)
                                        lo.Pager.CurrentPageIndex = ssoldprop;
                                    col.IsGroupByColumn	= true;

                                    if (lo.EnableInternalRowsManagement == false)
                                        needPerformGroupRows = false;
                                }
                            }
                            break;
                        }

                        if (sscc[0].Equals("group"))
                        {
                            // Grouping resets paging to the first page. The earlier page index is
                            // saved in OldValue for a cancel.
                            int sspci		= lo.Pager.CurrentPageIndex;

                            if (lo.Pager.AllowPaging)
                                lo.Pager.CurrentPageIndex = 1;
                            

                            int nColIndex = ssb.SortedColumns.IndexOf( col );
                            if ( nColIndex != -1 )
                                ssb.SortedColumns.Remove( col );


                            int csi	= 0;
                            //id="band_0_col_0:group:true:col:band_0_col_1:1"
                            //id="band_0_col_0:group:true:col:band_0_col_3:3"
                            if (sscc[4].Equals("col") && sscc.Length == 7 && sscc[1].Equals(sscc[5]))
                            {
                                //then it was dropped in a group by area
                                for(int iC = 0; iC < ssb.SortedColumns.Count; iC++)
                                {					
                                    if ( ssb.Columns.IndexOf( ssb.SortedColumns[iC] ) == Int32.Parse(sscc[6]))
                                        break;
                                    csi++;
                                }
                            }
                            else if ((sscc.Length < 6
                                    //id="band_0_col_11:group:true:col:band_0_col_11"
                                    || sscc.Length == 6 && sscc[1] == sscc[5] 
                                    ) )
                            {
                                for(int iC = 0; iC < ssb.SortedColumns.Count;iC++)
                                {
                                    if (!ssb.SortedColumns[iC].IsGroupByColumn)break;

                                    csi++;
                                }
                            }
                            // Reset this flag which used to be set in the column setter
                            col.IsGroupByColumnInternal = true;

                            // I added this line of code because we will need the group by
                            // rows to be created in OnPreRender, but it is hard to determine
                            // if we will need to regenerate all the rows or not
                            needPerformGroupRows = true;

                            // The SortMulti logic for grouping column takes precedence over
                            // the default logic that honors the HeaderClickAction and 
                            // SortIndicator settings on the column being groupped by. In order
                            // for it to work you have to save the states of those properties
                            // before we get to regrouping the data, so we can restore them
                            // after the regrouping has occurred.
                            HeaderClickAction prevHCA =	col.HeaderClickAction;
                            SortIndicator prevSI =	col.SortIndicator;

                            // When grouping columns, if you provide the sortMulti logic, we
                            // will sort it it using multisort. Then when you open the row with
                            // the ractor mouse and you group the column, we will switchover
                            // to the standard header click behavior. Since when you group, we
                            // want to sort the column, we need to set the HeaderClickAction to
                            // SortMulti.
                            col.HeaderClickAction = HeaderClickAction.SortMulti;

                            if( col.SortIndicator == SortIndicator.None || 
                                col.SortIndicator == SortIndicator.Disabled )
                                col.SortIndicator = SortIndicator.Ascending;

                            // Dropping after, rather than before, a target column moves the insert
                            // point one place further right.
                            if ( sscc.Length == 7 && sscc[3].Equals("false") && 
                                csi < ssb.SortedColumns.Count && !sscc[4].Equals("band") &&
                                sscc[1].Equals(sscc[5]) )
                                csi++;//goto next col to insert at

                            // Index 0 of the saved list is the page, 1 the old sort position (-1
                            // if the column was not sorted), 2 the HeaderClickAction and 3 the
                            // SortIndicator. The cancel path reads them in that order.
                            ssb.SortedColumns.Insert(csi, col);						
                            col.setPrimaryCollection(ssb.Columns);

                            ArrayList ssoldprop	= new ArrayList();
                            ssoldprop.Add(sspci);
                            ssoldprop.Add(nColIndex);
                            ssoldprop.Add(prevHCA );
                            ssoldprop.Add(prevSI);
                            change.OldValue		= ssoldprop;

                        }
                        else
                        {
                            // I added this line of code because we will need the group by
                            // rows to be created in OnPreRender, but it is hard to determine
                            // if we will need to regenerate all the rows or not
                            needPerformGroupRows = true;

                            int sspci			= lo.Pager.CurrentPageIndex;
                            if (lo.Pager.AllowPaging)
                                lo.Pager.CurrentPageIndex = 1;
                            col.IsGroupByColumn		= false;

                            change.OldValue			= sspci;
                        }

                        // Rows are cleared for XML load-on-demand with a range, or for external
                        // paging, so that they can be refetched in the new grouping.
                        if ((lo.LoadOnDemand == LoadOnDemand.Xml && lo.RowsRange > 0) ||
							lo.Pager.AllowPaging && !lo.EnableInternalRowsManagement )
                            lo.Rows.Clear();

                        if (lo.Rows.Count == 0 && !this.OnInitializeDataSource())
                            this.DataBind();
                        else if (lo.EnableInternalRowsManagement )
                            this.PerformGroupRows();
                        change.Applied = true;

                        break;
                    case "ColumnMove":
                        //id="band_0_col_0:move:0:false:0:band_0_col_2:2" 
                        // or id="band_0_col_8:move:7" 
                        // Change the logic for column move to serialize the index that
                        // the column was moved to before the move.
                        //
                        // Changed the logic so we wouldn't have to store the operation as 
                        // this call can be made multiple times per round trip. This allows
                        // us to get the correct index regardless of which way a column is
                        // moved. All we really need is the index for clientside but now
                        // we get index as well as the column.
                        string[] xsx = RenderDHTMLGrid.UrlDecode(change.Value).Split(':');
                        // Value is either a bare target index, or a drop description whose fields
                        // [3] and [5] hold the before flag and the target column index.
                        int newIndex;
                        if (xsx.Length == 1)
                            newIndex = int.Parse(xsx[0]);
                        else
                        {
                            UltraGridColumn toCol = null;
                            bool before = false;
                            before =  xsx[3].Equals("true") ? true : false; 
                            
                            // In client callbacks case the parsing will not find
                            // the column because the XML will contain the element
                            // before it's been moved.
                            toCol = col.Band.Columns[Int32.Parse(xsx[5])];
                            
                            // If no target column is found, the whole method returns, and every
                            // change that follows is left unprocessed.
                            if ( toCol == null )
                                return;
                            
                            // Since we are always moving by inserting we need to adjust the index where we
                            // are inserting when we're moving to the right. Otherwise we'll insert to before
                            // the column that we're after.
                            newIndex = toCol.Index + 
                                (col.Index < toCol.Index
                                    ? (before ? -1 : 0)
                                    : (before ? 0 : 1));
                            
                        }

                        if (fireEvents)
                        {
                            if (change.Applied )
                            {
                                // This relies on the apply pass having already moved the column,
                                // so that the column at newIndex is the moved one. When the
                                // handler cancels the move, col is moved back to its old index.
                                UltraGridColumn targetColumn = lo.Bands[col.Band.Index].Columns[newIndex];
                                if (this.OnColumnMove(targetColumn, newIndex))
                                {
                                    col.Move((Int32)change.OldValue);
                                }
                            }
                        }
                        else
                        {
                            change.OldValue = col.Index;
                            col.Move( newIndex );

                            // I added this check so if the move isnt handled we will not
                            // add this state change multiple times.
                            change.Applied	= true;
                        }
                        break;
                } //end of switch statement  
            }  // end of for loop

            // Fire BeforeUpdate event handler
            if( updatedRows != null && updatedRows.Count > 0 )
            {
                // After all changes are processed, UpdateRow fires once per edited row. If it is
                // cancelled, each changed cell that differs from the snapshot is set back to its
                // before-value.
                for( int appliedstateid = 0; appliedstateid < updatedRows.Count; appliedstateid ++ )
                {
                    UltraGridRow		currrow		= (UltraGridRow)updatedRows[ appliedstateid ];
                    UltraGridRow		rowbefore	= (UltraGridRow)datasetUpdatedRows[ appliedstateid ];

                    if( this.OnUpdateRow(currrow, rowbefore) || this.OnUpdateRowBatch(currrow, rowbefore))
                    {
                        for( int j = 0; j < currrow.Cells.Count; j++ )
                        {
                            if( currrow.Cells[ j ].DataChanged )
                            {
				                if( ( currrow.Cells[ j ].Value == null && rowbefore.Cells[ j ].Value != null ) ||
                                    ( currrow.Cells[ j ].Value != null && rowbefore.Cells[ j ].Value == null ) ||
                                    ( currrow.Cells[ j ].Value != null && rowbefore.Cells[ j ].Value != null &&
                                        !currrow.Cells[ j ].Value.Equals( rowbefore.Cells[ j ].Value ) ) )
                                    currrow.Cells[ j ].Value = rowbefore.Cells[ j ].Value;
                            }
                        }
                    }
                }
            }
        }
        #endregion // ProcessChanges

        #region ResolveRowLevel
		
        /// <summary>
        /// The level is an underscore-separated index path, for example "2_0_5". With internal
        /// non-custom paging, the top-level index is relative to the page, so page 3 with PageSize
        /// 10 maps "2" to row 22.
        /// </summary>
        internal UltraGridRow ResolveRowLevel( string level )
        {
            string[] rows	= level.Split('_');
            int ix0			= int.Parse(rows[0]);
            UltraGridRow ri = lo.Rows[ ix0 + ( lo.Pager.AllowPaging && lo.EnableInternalRowsManagement && !lo.Pager.AllowCustomPaging &&
                                    lo.Pager.CurrentPageIndex > 1 ? (lo.Pager.CurrentPageIndex - 1 ) * lo.Pager.PageSize : 0 )   ];
            for( int i = 1; i < rows.Length && ri != null; i++ )
            {
                ri = ri.Rows[ int.Parse(rows[i]) ];
            }

            if (ri == null)
	            return null;

			return ri;
        }
			
        #endregion // ResolveRowLevel

        #region ResolveCellLevel

        /// <summary>
        /// The last part of the level is the cell index. The parts before it form the row path,
        /// with the same page offset as ResolveRowLevel.
        /// </summary>
        internal UltraGridCell ResolveCellLevel( string level )
        {
            string[] rows		= level.Split('_');
            UltraGridRow ri		= lo.Rows[ int.Parse(rows[ 0 ]) + 
                ( lo.Pager.AllowPaging && lo.EnableInternalRowsManagement && !lo.Pager.AllowCustomPaging && lo.Pager.CurrentPageIndex > 1 ? 
                    (lo.Pager.CurrentPageIndex - 1 ) * lo.Pager.PageSize : 0 ) ];

            for( int i = 1; i < rows.Length - 1 && ri != null; i++ )
            {
                ri = ri.Rows[ int.Parse(rows[ i ]) ];
            }
            if (ri == null)
	            return null;

            return ri.Cells[ int.Parse(rows[rows.Length - 1]) ];
        }	

        #endregion // ResolveCellLevel

		#endregion // Internal
	}
    #endregion // UltraWebGrid
}
