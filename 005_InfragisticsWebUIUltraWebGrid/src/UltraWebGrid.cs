/*
 * Reads the grid's postback data in one of two modes. When both the event target is this control
 * and the event argument is "XmlHttpRequest", the posted value is URL-decoded and split into a
 * request kind and its fields. It is then handled as a sort or row load, a cell or row update, an
 * add, a delete or a custom request, with the page cut down to a new form that holds only the
 * grid. Any other post with a value has its value wrapped as XML and loaded into the grid's state.
 * Selections are reset, the grid is data-bound if needed, and the recorded state changes are
 * replayed.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.CalcEngine;
using Infragistics.WebUI.Design;
using Infragistics.WebUI.Util.Serialization;

namespace Infragistics.WebUI.UltraWebGrid
{
	public partial class UltraWebGrid : BaseDataList, IPostBackDataHandler, IPostBackEventHandler, IUltraLicensedComponent, INamingContainer, IGetClientSideEvents, IPlugInConsumer, IProvideDesignTimeHtml, ICanEditNavBar, ISupportPresetSerialization, IUltraCalcParticipant, IResolveStyles
	{
		#region LoadPostData

		/// <summary>
		/// Follows the IPostBackDataHandler contract: it returns true only after a normal post's
		/// state was loaded, and false for every asynchronous request and for an empty post.
		/// </summary>
		public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection values)
		{
			lo.Name = this.ClientID;
			// The form field that holds the posted state is named after the ClientID with
			// underscores turned into 'x', so "ctl00_Grid1" is read from "ctl00xGrid1".
			lo.Name = lo.Name.Replace("_", "x");

			_value = values[lo.Name];
			_eventArguments = values["__EVENTARGUMENT"];
			
            if (values["__EVENTTARGET"] == this.UniqueID && values["__EVENTARGUMENT"] == "XmlHttpRequest")
			{
				this._value = RenderDHTMLGrid.UrlDecode(values[this.UniqueID]);
					
					this.Browser = BrowserLevel.Xml;
					this.lo.LoadOnDemand = LoadOnDemand.Xml;

				this.IsXmlHttpRequest = true;
					
					// View state is switched off for the asynchronous response, both here and on
					// the new response form.
					this.EnableViewState = false;

				string request = this._value;
				// requests[0] is the request kind and requests[1] is its payload. Each case splits
				// the payload further on other control characters.
				string[] requests = request.Split((char)1);
					
				XmlHTTPRequestType requestType = XmlHTTPRequestType.None;
				UltraGridBand band = null;
				UltraGridColumn col = null;
				int rowIndex = -1;
				string dataKeyValue = null;
				object dataKey = null;
				object row = null;
				
				// The result tells each case whether data is already present; where it is false,
				// the case calls DataBind itself before it needs rows.
				bool dataLoaded = OnInitializeDataSource();
				bool updategrid = false;

				switch(requests[0])
				{
					#region Sort, LODXml, NeedMoreRows

					case "LODXml":
					case "NeedMoreRows":
					case "Sort":
						string[] reqdata;
						if (requests[0] == "LODXml" || requests[0] == "Sort")
						{
							#region LODXml, Sort

							if (requests[0] == "LODXml")
								requestType = XmlHTTPRequestType.LoadChildRows;
							else
								requestType = XmlHTTPRequestType.Sort;

							// The fields are: [0] the row path, [1] the where clause, [2] the sort
							// order, [3] the column order and [4] the sort metadata.
							reqdata = requests[1].Split((char)2);
						
							// Rows pathes
							if (reqdata[0].Length > 0)
							{
								
								// The row path holds indices joined by '_', so "0_3_1" gives
								// rowToExpand {0,3,1} and rowIndex 1.
								string[] rowPath = reqdata[0].Split('_');
								rowToExpand = new int[rowPath.Length];
								for (int i = 0; i < rowToExpand.Length; i++)
								{
									rowToExpand[i] = int.Parse(rowPath[i]);
									if (i == rowToExpand.Length - 1)
										rowIndex = rowToExpand[i];
								}
								
								// Select sorted columns
								if (reqdata.Length > 4)
								{
									
									// The sort metadata is read only when a row path is present;
									// otherwise band stays null and the column order below is
									// ignored. metainfo[0] is the band index. Each further entry,
									// split on (char)2, holds a column index, a group-by flag and
									// a sort indicator code.
									string[] metainfo = reqdata[4].Split('|');
									
									band = Bands[int.Parse(metainfo[0])];
									for (int i = 1; i < metainfo.Length; i++)
									{
										string[] bandInfo = metainfo[i].Split((char)2);
										UltraGridColumn column = band.Columns[int.Parse(bandInfo[0])];

										// Group-by columns are only flagged; only the other
										// columns are added to the band's SortedColumns.
										if (bandInfo[1] == "true")
											column.IsGroupByColumn = true;
										else
											band.SortedColumns.Add(column);

										// Codes "1", "2" and "3" map to Ascending, Descending and
										// Disabled, and any other code maps to None.
										switch(bandInfo[2])
										{
											case "1":
												column.SortIndicator = SortIndicator.Ascending;
												break;
											case "2":
												column.SortIndicator = SortIndicator.Descending;
												break;
											case "3":
												column.SortIndicator = SortIndicator.Disabled;
												break;
											default:
												column.SortIndicator = SortIndicator.None;
												break;
										}
									}
								}
							}
							// Sql where clause
							if (reqdata.Length > 1)
								sqlWhere = reqdata[1];
							// Sort order
							if (reqdata.Length > 2)
								sortOrder = reqdata[2];
							// Columns order
							if (reqdata.Length > 3 && band != null)
								band.columnsOrder = reqdata[3];

							#endregion // LODXml, Sort
						}
						else if (requests[0] == "NeedMoreRows")
						{
							#region NeedMoreRows

							// The fields are: [0] rowToStart, [1] indexToStart, [2] the column
							// order and [3] an optional sort order. These requests always target
							// band 0.
							requestType = XmlHTTPRequestType.LoadMoreRows;
							reqdata = requests[1].Split((char)2);
						
							if (reqdata.Length > 3)
								sortOrder = reqdata[3];

							rowToStart = int.Parse(reqdata[0]);
							indexToStart = int.Parse(reqdata[1]);
						
							band = Bands[0];
							rowIndex = rowToStart;
						
							// Columns order
							if (reqdata.Length > 2 && band != null)
								band.columnsOrder = reqdata[2];

							#endregion // NeedMoreRows
						}

						// Take the page's form out and render the grid alone in a new form
						HtmlForm form = null;
						// The first top-level HtmlForm is removed and kept in OriginalForm, with
						// the grid's parent kept in OriginalParent.
						for (int i = 0; i < Page.Controls.Count; i++)
						{
							form = Page.Controls[i] as HtmlForm;
							if (form != null)
							{
								OriginalParent = this.Parent;
								Page.Controls.Remove(form);
								OriginalForm = form;
								break;
							}
						}

						// After the page is cleared, the grid is the only control under the page's
						// new form.
						Page.Controls.Clear();
						HtmlForm responseForm = new HtmlForm();
						responseForm.EnableViewState = false;
						Page.Controls.Add(responseForm);
						responseForm.Controls.Add(this);

						// A true result from the hook marks the request as handled: the page is
						// emptied so nothing renders, and the method returns at once.
						if (OnXmlHTTPRequest(requestType, band, col, rowIndex, (object[])dataKey, row))
						{
							Page.Controls.Clear();
							return false;
						}

						if (dataLoaded == false)
							DataBind();
						break;
					
					#endregion //Sort, LODXml, NeedMoreRows
					#region UpdateCell

					// The fields are: [0] the band index, [1] the column index, [2] the row index,
					// [3] the data key parts joined by (char)7, [4] the new value and [5] the
					// cell's level path. Binding runs first so that the cell can be resolved.
					case "UpdateCell":
						requestType = XmlHTTPRequestType.UpdateCell;

						if (dataLoaded == false)
							DataBind();

						reqdata = requests[1].Split((char)2);
						band = Bands[int.Parse(reqdata[0])];
						if (band != null)
							col = band.Columns[int.Parse(reqdata[1])];
						rowIndex = int.Parse(reqdata[2]);
						
						if (reqdata[3].Length > 0)
						{
							dataKeyValue = reqdata[3];
							dataKey = CreateDataKeyArray(band, reqdata[3].Split(((char)7)));
						}

						if (reqdata[4].Length > 0)
							row = reqdata[4];

						UltraGridCell cell = this.ResolveCellLevel(reqdata[5]);

						if (cell != null)
							this.ClientResponse.Row = cell.Row;

						if (OnXmlHTTPRequest(requestType, band, col, rowIndex, (object[])dataKey, row))
						{
							Page.Controls.Clear();
							return false;
						}

						if (cell != null)
						{
							// The old value is read before SetCellValue so that OnUpdateCell
							// receives it. The new text is always parsed with the en-US culture.
							object oldValue = cell.Value;
							
							this.SetCellValue(cell, reqdata[4], System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
							
							OnUpdateCell(cell, oldValue);

							updategrid = true;
						}
						break;
						
					#endregion // UpdateCell
					#region UpdateRow

					// The payload segments are split on (char)4. The first is a header: [0] flags,
					// where bit 1 means add, [1] the band index, [2] the row level, [3] the data
					// key and [4] rows per page. Each later segment is a name and its arguments,
					// split on (char)6.
					case "UpdateRow":
					{
						requestType = XmlHTTPRequestType.UpdateRow;

						string[] incomingData = requests[1].Split((char)4);
						UltraGridRow row0 = null;
						UltraGridRow resultRow = null;
						UltraGridRow tempRow = null;

						reqdata = incomingData[0].Split('\x02');

						
						if (dataLoaded == false)
						{
							// For this bind only, rowToStart is set to 0 and RowsRange to the
							// client's count, and both are restored afterwards.
							int oldRowsToStart = this.rowToStart;
							this.rowToStart = 0;

							int oldRowsPerPage = this.lo.RowsRange;
							this.lo.RowsRange = int.Parse(reqdata[4]);

							DataBind();

							this.rowToStart = oldRowsToStart;
							this.lo.RowsRange = oldRowsPerPage;
						}
						
						int updateFlag = int.Parse(reqdata[0]);

						band = Bands[int.Parse(reqdata[1])];
						dataKeyValue = reqdata[3];
						dataKey = CreateDataKeyArray(band, reqdata[3].Split('\x07'));

						// With flags 0 an existing row is updated; with flags 1 a new row is
						// expected from an AddNewRow segment.
						if ((updateFlag & 1) == 0) // not add row
						{
							resultRow = this.ResolveRowLevel(reqdata[2]);

							// If the row can't be found, a detached row is built in a new
							// collection for the band, and it carries the posted data key.
							if (resultRow == null)
							{
								RowsCollection rows = new RowsCollection();
								rows.Band = band;
							
								resultRow = new UltraGridRow();

								rows.Add(resultRow, false, false);
								resultRow.setParentCollection(rows);

								resultRow.DataKey = reqdata[3];

								dataKey = CreateDataKeyArray(band, reqdata[3].Split('\x07'));
							}
							
                            resultRow.DataChanged = Infragistics.WebUI.UltraWebGrid.DataChanged.Modified;
						}

						for (int i = 1; i < incomingData.Length; i++)
						{
							string[] nodes = incomingData[i].Split('\x06');
							
							string[] args = nodes[1].Split('\x02');

							switch(nodes[0])
							{
								
								case "CellValues":
                                    #region CellValues

                                    {
										// Cell entries are split on (char)3, and each has a key,
										// an index and a value split on (char)5. An unknown key
										// pads the row with empty cells up to the index: index 4
										// on a row of 2 cells adds 3. A value is set only when it
										// differs from the current Value's string, or from Text
										// when Value is null.
										foreach (string argsString in nodes[1].Split('\x03'))
										{
											string[] cellValView = argsString.Split('\x05');

											UltraGridCell targetCell = resultRow.Cells.FromKey(cellValView[0]);

											if (targetCell == null)
											{
												int idx = int.Parse(cellValView[1]);
												while (idx >= resultRow.Cells.Count)
													resultRow.Cells.Add(new UltraGridCell());
												targetCell = resultRow.Cells[idx];
											}

											string oldText = targetCell.Text;
											if (targetCell.Value != null)
												oldText = targetCell.Value.ToString();

											if (targetCell != null && oldText != cellValView[2])
												this.SetCellValue(targetCell, cellValView[2], 
													System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
										}

										break;
									}

#endregion // CellValues

								case "AddNewRow":
									
									if (args[1].Length > 0)
										resultRow = this.ResolveRowLevel(args[0]);
									

									// Band 0 adds through band.AddNew. A child band gets a
									// detached row, and the raw data key text is passed as the
									// hook's row.
									if (band.Index == 0)
										row0 = band.AddNew();
									else
									{
										RowsCollection rows = new RowsCollection();
										rows.Band = band;
										
										row0 = new UltraGridRow();

										rows.Add(row0, false, true);
										row0.setParentCollection(rows);

										row = dataKeyValue;
									}

									row0.DataChanged = Infragistics.WebUI.UltraWebGrid.DataChanged.Added;
									resultRow = row0;

									break;
								
								case "UpdateCell":
									#region UpdateCell

									if (band != null)
										col = band.Columns.FromKey(args[0]);
									
									if (row0 != null)
									{
										resultRow = row0;
									}
									else
									{
										if (tempRow == null)
										{
											tempRow = new UltraGridRow();
											tempRow.setParentCollection(resultRow.ParentCollection);

											for (int j = 0; j < resultRow.Cells.Count; j++)
											{
												tempRow.Cells.Add();
												tempRow.Cells[j].Value = resultRow.Cells[j].Value;
											}
											row = tempRow;
										}
									}

									if (args[1].Length > 0)
									{
										this.SetCellValue(resultRow.Cells[col.Index], args[1], System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
										resultRow.Cells[col.Index].DataChanged = true;
									}
									break;

#endregion // UpdateCell
							}
						}

						ClientResponse.Row = resultRow;

						if (OnXmlHTTPRequest(XmlHTTPRequestType.UpdateRow, band, null, -1, (object[])dataKey, resultRow))
						{
							Page.Controls.Clear();
							return false;
						}
						
						// When the add flag is set, OnAddRow's result decides the outcome: true
						// skips the cell, row and grid update events.
						bool add = false;
						if ((updateFlag & 1) != 0)
							add = OnAddRow(resultRow);

						if (!add)
						{
							for (int i = 0; i < resultRow.Cells.Count; i++)
								if (resultRow.Cells[i].DataChanged)
									OnUpdateCell(resultRow.Cells[i], tempRow == null ? (object)null : tempRow.Cells[i].Value);

							OnUpdateRow(resultRow, row);
							updategrid = true;
						}

						break;
					}

					#endregion // UpdateRow
					#region AddNewRow

					case "AddNewRow":
					{
						// Only the band, the row index and the data key text are parsed, and the
						// hook is raised; no row is created, and dataKey stays null.
						requestType = XmlHTTPRequestType.AddNewRow;

						string[] incomingData = requests[1].Split((char)2);
					
						band = Bands[int.Parse(incomingData[0])];
						if (incomingData[1].Length > 0)
							rowIndex = int.Parse(incomingData[1]);

						if (incomingData[2].Length > 0)
							dataKeyValue = incomingData[2];

						if (OnXmlHTTPRequest(requestType, band, col, rowIndex, (object[])dataKey, row))
						{
							Page.Controls.Clear();
							return false;
						}
						break;
					}

					#endregion // AddNewRow
					#region DeleteRow

					case "DeleteRow":
					{
						requestType = XmlHTTPRequestType.DeleteRow;

						// The header fields are: [0] the band, [1] the row index, [2] the data key
						// and [3] the row level. If the row can't be resolved, each later segment
						// builds a new detached row and replaces the previous one, stopping at the
						// first empty segment.
						string[] incomingData = requests[1].Split((char)4);
						string[] reqDelData = incomingData[0].Split((char)2);

						if (reqDelData[1].Length > 0)
							rowIndex = int.Parse(reqDelData[1]);

						if (dataLoaded == false)
							DataBind();

						band = Bands[int.Parse(reqDelData[0])];

						if (reqDelData[2].Length > 0)
							dataKey = CreateDataKeyArray(band, reqDelData[2].Split((char)7));

						UltraGridRow resultRow = this.ResolveRowLevel(reqDelData[3]);
						
						if (resultRow == null)
						{
							for (int i = 1; i < incomingData.Length; i++)
							{
								if (incomingData[i] == null || incomingData[i] == "")
									break;

								string[] nodes = incomingData[i].Split((char)6);

								string[] args = nodes[1].Split((char)2);

								row = resultRow = new UltraGridRow();

								RowsCollection rows = new RowsCollection();
								rows.Band = band;
								
								rows.Add(resultRow, false, false);
								resultRow.setParentCollection(rows);

								switch(nodes[0])
								{
									
									case "CellValues":
										foreach (string argsString in nodes[1].Split('\x03'))
										{
											string[] cellValView = argsString.Split('\x05');

											UltraGridCell targetCell = (UltraGridCell)resultRow.Cells.FromKey(cellValView[0]);

											if (targetCell == null)
											{
												int idx = int.Parse(cellValView[1]);
												while (idx >= resultRow.Cells.Count)
													resultRow.Cells.Add(new UltraGridCell());
												targetCell = resultRow.Cells[idx];
											}

											string oldText = targetCell.Text;
											if (targetCell.Value != null)
												oldText = targetCell.Value.ToString();

											if (targetCell != null && oldText != cellValView[2])
												this.SetCellValue(targetCell, cellValView[2], 
													System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
										}

										break;
								}
							}

							// A key with one part is stored as that single value, and a key with
							// several parts as the whole array; for example, {"7"} is stored as
							// "7".
							resultRow.DataKey = dataKey != null && ((object[])dataKey).Length == 1 ? ((object[])dataKey)[0] : dataKey;
						}

						ClientResponse.Row = resultRow;
						row = resultRow;
						if (OnXmlHTTPRequest(requestType, band, col, rowIndex, (object[])dataKey, row))
						{
							Page.Controls.Clear();
							return false;
						}

						// The row can still be null when it could not be resolved and no segment
						// followed, and then no delete is raised.
						if (resultRow != null)
						{
							OnDeleteRow(resultRow, rowIndex);

							updategrid = true;
						}
						break;
					}

					#endregion // DeleteRow
					#region Custom

					// The raw payload is passed to the hook as the row. Its result is ignored, and
					// the page is left as it is.
					case "Custom":
						requestType = XmlHTTPRequestType.Custom;
						row = requests[1];
						OnXmlHTTPRequest(requestType, null, null, -1, null, row);
						break;

					#endregion // Custom
				}
				// Raised once per request, and only after an update or delete event has fired.
				if (updategrid)
					OnUpdateGrid(this);
				return false;
			}
			else
			{
				if (_value != null && _value.Length > 0)
				{
					try
					{
						// Literal plus signs are escaped first so that a decoder that reads '+' as
						// a space keeps them.
						string value1 = _value.Replace("+", "%2b");

						StringBuilder value = new StringBuilder(RenderDHTMLGrid.UrlDecode(value1).Trim());
						// The decoded fragment is wrapped in a grid root element, and its
						// StateChange elements are prefixed, so that Serializer.LoadFromXml can
						// load it into this control.
						value.Insert(0, "<igtbl:UltraWebGrid>");
						value.Append("</igtbl:UltraWebGrid>");
						value = value.Replace("<StateChange ", "<igtbl:StateChange ");
						value = value.Replace("</StateChange>", "</igtbl:StateChange>");
						Serializer.LoadFromXml((object) this, value.ToString(), false);
	
						//Save current selection
						oldSelRows = lo.SelectedRows;
						oldSelCells = lo.SelectedCells;
						oldSelCols = lo.SelectedColumns;

						// The previous selections are kept in oldSel*, and empty collections take
						// their place, so the replayed state builds the new selection.
						lo.selectedRows = new SelectedRowsCollection(lo);
						lo.selectedCells = new SelectedCellsCollection(lo);
						lo.selectedColumns = new SelectedColsCollection(lo);

						// The grid binds here only when it has no rows and no data source was
						// supplied. Binding waits when view state is on and the first change is
						// SortedColumns or ColumnGroup, since ProcessChanges can ask for a later
						// bind.
						if (this.lo.Rows.Count == 0 && OnInitializeDataSource() == false)
						{
							if (!this.lo.Grid.EnableViewState || this.lo.StateChanges.Count <= 0 ||
								(this.lo.StateChanges[0].Type != "SortedColumns" && this.lo.StateChanges[0].Type != "ColumnGroup")
								)
								DataBind();
						}

						// needDataBind is cleared before the replay so that only changes made in
						// this pass can trigger the second bind, and it is cleared again
						// afterwards.
						needDataBind = false;
						this.ProcessChanges(lo.StateChanges, false);

						if (needDataBind && OnInitializeDataSource() == false)
							DataBind();

						needDataBind = false;
					}
					catch (Exception ex)
					{
						// Any failure surfaces as a plain Exception that carries only the original
						// message.
						throw new Exception(ex.Message);
					}

					return true;
				}

				return false;
			}
		}

		#endregion
	}
}
