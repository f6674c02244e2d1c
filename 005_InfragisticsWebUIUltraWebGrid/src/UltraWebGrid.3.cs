namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Data;
	using System.Globalization;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Infragistics.WebUI.Shared;
	using Infragistics.WebUI.CalcEngine;

	/// <summary>Data the grid sends back to an XmlHttp request.</summary>
	public class ClientResponse
	{
		/// <summary>The row the request was about.</summary>
		public UltraGridRow Row;
	}

	/// <summary>
	/// The grid's own part: its layout and state, binding, view state, the post-back entry points
	/// and the events raised while the posted changes are processed.
	/// </summary>
	[ParseChildren(true)]
	[PersistChildren(false)]
	public partial class UltraWebGrid
	{
		#region Fields

		internal UltraGridLayout lo = new UltraGridLayout();
		internal string _value;
		internal string _eventArguments;
		internal int[] rowToExpand;
		internal int rowToStart;
		internal int indexToStart;
		internal string sqlWhere = "";
		internal string sortOrder = "";
		internal bool IsXmlHttpRequest;
		internal BrowserLevel Browser;
		internal Control OriginalParent;
		internal HtmlForm OriginalForm;
		internal bool needDataBind;
		internal bool needPerformGroupRows;
		internal bool bInsidePageChange;
		internal bool gridUpdated;
		internal bool selRowsChanged, selColsChanged, selCellsChanged;
		internal SelectedRowsCollection oldSelRows;
		internal SelectedCellsCollection oldSelCells;
		internal SelectedColsCollection oldSelCols;
		// state of the column's Find/FindNext
		internal UltraGridCell lastSearchedCell;
		internal string lookingString;
		internal bool backwardSearch;
		internal bool findExact;
		private ClientResponse clientResponse = new ClientResponse();
		private IUltraCalcManager calcManager;
		private StyleContext styleContext;

		#endregion

		public UltraWebGrid()
		{
			lo.Grid = this;
			lo.Bands.lo = lo;
		}

		#region Properties

		/// <summary>The grid's layout: bands, columns, rows, paging and the default styles.</summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UltraGridLayout DisplayLayout { get { return lo; } }

		/// <summary>The top-level rows.</summary>
		[Browsable(false)]
		public RowsCollection Rows { get { return lo.Rows; } }

		/// <summary>The bands of the layout.</summary>
		[Browsable(false)]
		public BandsCollection Bands { get { return lo.Bands; } }

		/// <summary>The columns of band 0 (made when the grid has no band yet).</summary>
		[Browsable(false)]
		public ColumnsCollection Columns
		{
			get
			{
				if (lo.Bands.Count == 0)
					lo.Bands.Add(new UltraGridBand(IsTrackingViewState));
				return lo.Bands[0].Columns;
			}
		}

		internal ClientResponse ClientResponse { get { return clientResponse; } }

		/// <summary>The calc manager that evaluates column formulas, null when there is none.</summary>
		[Browsable(false)]
		public IUltraCalcManager CalcManager
		{
			get { return calcManager; }
			set
			{
				if (calcManager == value)
					return;
				UnRegisterFromCalcManager();
				calcManager = value;
				RegisterWithCalcManager();
			}
		}

		/// <summary>Number of pages of the data last bound with paging on.</summary>
		[Browsable(false)]
		public int PageCount
		{
			get { object o = ViewState["PageCount"]; return o == null ? 1 : (int)o; }
			set { ViewState["PageCount"] = value; }
		}

		/// <summary>Script the grid writes after its own, for controls hosting it.</summary>
		[Browsable(false)]
		public string RenderedPostJavaScript { get { return null; } }

		#endregion

		#region Events

		public event InitializeLayoutEventHandler InitializeLayout;
		public event InitializeDataSourceEventHandler InitializeDataSource;
		public event PageIndexChangedEventHandler PageIndexChanged;
		public event SortColumnEventHandler SortColumn;
		public event UpdateCellEventHandler UpdateCell;
		public event UpdateCellBatchEventHandler UpdateCellBatch;
		public event UpdateRowEventHandler UpdateRow;
		public event UpdateRowBatchEventHandler UpdateRowBatch;
		public event AddRowEventHandler AddRow;
		public event AddRowBatchEventHandler AddRowBatch;
		public event DeleteRowEventHandler DeleteRow;
		public event DeleteRowBatchEventHandler DeleteRowBatch;

		// Each raiser returns true when a handler cancelled (or handled) the change.

		protected virtual void OnInitializeLayout(LayoutEventArgs e)
		{
			if (InitializeLayout != null)
				InitializeLayout(this, e);
		}

		/// <summary>
		/// Lets a handler bind the grid. True when a handler is attached: the grid is then bound
		/// from the source the handler set, and needs no DataBind of its own.
		/// </summary>
		internal bool OnInitializeDataSource()
		{
			if (InitializeDataSource == null)
				return false;
			InitializeDataSource(this, new UltraGridEventArgs());
			if (DataSource != null)
				DataBind();
			return true;
		}

		internal bool OnPageIndexChanged(int newPageIndex, int oldPageIndex)
		{
			PageEventArgs e = new PageEventArgs(newPageIndex, oldPageIndex);
			if (PageIndexChanged != null)
				PageIndexChanged(this, e);
			return e.Cancel;
		}

		internal bool OnSortColumn(int bandNo, int columnNo, bool keepExisting)
		{
			SortColumnEventArgs e = new SortColumnEventArgs(bandNo, columnNo, keepExisting);
			if (SortColumn != null)
				SortColumn(this, e);
			return e.Cancel;
		}

		internal bool OnUpdateCell(UltraGridCell cell, object oldValue)
		{
			CellEventArgs e = new CellEventArgs(cell, oldValue);
			if (UpdateCell != null)
				UpdateCell(this, e);
			return e.Cancel;
		}

		internal bool OnUpdateCellBatch(UltraGridCell cell, object oldValue)
		{
			CellEventArgs e = new CellEventArgs(cell, oldValue);
			if (UpdateCellBatch != null)
				UpdateCellBatch(this, e);
			return e.Cancel;
		}

		internal bool OnUpdateRow(UltraGridRow row, object rowBefore)
		{
			return RaiseRowEvent(UpdateRow, row, rowBefore);
		}

		internal bool OnUpdateRowBatch(UltraGridRow row, object rowBefore)
		{
			return RaiseRowEvent(UpdateRowBatch, row, rowBefore);
		}

		internal bool OnAddRow(UltraGridRow row)
		{
			return RaiseRowEvent(AddRow, row, null);
		}

		internal bool OnAddRowBatch(UltraGridRow row)
		{
			return RaiseRowEvent(AddRowBatch, row, null);
		}

		internal bool OnDeleteRow(UltraGridRow row, int index)
		{
			return RaiseRowEvent(DeleteRow, row, index);
		}

		internal bool OnDeleteRowBatch(UltraGridRow row, int index)
		{
			return RaiseRowEvent(DeleteRowBatch, row, index);
		}

		private bool RaiseRowEvent(Delegate handler, UltraGridRow row, object data)
		{
			if (handler == null)
				return false;
			RowEventArgs e = new RowEventArgs(row, data);
			handler.DynamicInvoke(this, e);
			return e.Cancel;
		}

		internal bool UpdateRowHandled() { return UpdateRow != null; }

		internal bool UpdateRowBatchHandled() { return UpdateRowBatch != null; }

		// Changes with no event of their own: nothing cancels them.
		internal bool OnExpandRow(UltraGridRow row) { return false; }
		internal bool OnCollapseRow(UltraGridRow row) { return false; }
		internal bool OnActiveCellChange(UltraGridCell cell) { return false; }
		internal bool OnActiveRowChange(UltraGridRow row) { return false; }
		internal bool OnColumnMove(UltraGridColumn column, int newIndex) { return false; }
		internal bool OnColumnSizeChange(UltraGridColumn column, Unit width) { return false; }
		internal bool OnRowSizeChange(UltraGridRow row) { return false; }
		internal bool OnGroupColumn(UltraGridColumn column) { return false; }
		internal bool OnUnGroupColumn(UltraGridColumn column) { return false; }
		internal bool OnXmlHTTPRequest(XmlHTTPRequestType type, UltraGridBand band, UltraGridColumn column, int rowIndex, object[] dataKey, object row) { return false; }
		internal void OnDemandLoad(UltraGridRow row) { }
		internal void OnUpdateGrid(UltraWebGrid grid) { }
		internal void OnTemplatedColumnRestored(UltraGridColumn column) { }

		#endregion

		#region Binding

		/// <summary>
		/// With the data source: builds band 0 from the source's table (DataMember names the table
		/// of a DataSet, else its first), a column per field not yet in the band (key = field
		/// name) when AutoGenerateColumns is on, raises InitializeLayout, and makes one row per
		/// record (only the current page's records when paging without internal rows
		/// management). Without it the rows come from view state.
		/// </summary>
		protected override void CreateControlHierarchy(bool useDataSource)
		{
			if (!useDataSource || DataSource == null)
				return;
			IEnumerable data = ResolveData();
			if (data == null)
				return;

			if (lo.Bands.Count == 0)
				lo.Bands.Add(new UltraGridBand(true));
			UltraGridBand band = lo.Bands[0];
			PropertyDescriptorCollection fields = GetFields(data);
			DataTable table = data is DataView ? ((DataView)data).Table : null;
			if (table != null && band.Key.Length == 0)
				band.Key = band.BaseTableName = table.TableName;

			foreach (PropertyDescriptor field in fields)
			{
				if (FindColumn(band, field.Name) != null || !lo.AutoGenerateColumns)
					continue;
				UltraGridColumn column = new UltraGridColumn(true);
				band.Columns.Add(column);
				column.Key = field.Name;
				column.BaseColumnName = field.Name;
				column.HeaderText = field.Name;
				column.IsBound = true;
				column.DataType = field.PropertyType.FullName;
			}
			OnInitializeLayout(new LayoutEventArgs(lo));

			ArrayList records = new ArrayList();
			foreach (object record in data)
				records.Add(record);
			int first = 0, count = records.Count;
			Pager pager = lo.Pager;
			if (pager.AllowPaging && !pager.AllowCustomPaging && !lo.EnableInternalRowsManagement)
			{
				PageCount = Math.Max(1, (records.Count + pager.PageSize - 1) / pager.PageSize);
				pager.CurrentPageIndex = Math.Min(pager.CurrentPageIndex, PageCount);
				first = (pager.CurrentPageIndex - 1) * pager.PageSize;
				count = Math.Min(pager.PageSize, records.Count - first);
			}

			RowsCollection rows = new RowsCollection(true);
			rows.Band = band;
			lo.Rows = rows;
			string keyField = DataKeyField;
			for (int i = first; i < first + count; i++)
			{
				object record = records[i];
				UltraGridRow row = new UltraGridRow(true);
				rows.Add(row);
				foreach (UltraGridColumn column in band.Columns)
				{
					PropertyDescriptor field = FindField(fields, column);
					row.Cells.Add().Value = field == null ? column.DefaultValue : field.GetValue(record);
				}
				if (keyField.Length > 0 && fields[keyField] != null)
					row.DataKey = fields[keyField].GetValue(record);
			}
		}

		/// <summary>The records of the data source as an enumerable (a DataView for tables).</summary>
		private IEnumerable ResolveData()
		{
			object source = DataSource;
			DataSet set = source as DataSet;
			if (set != null)
			{
				if (set.Tables.Count == 0)
					return null;
				source = DataMember.Length > 0 ? set.Tables[DataMember] : set.Tables[0];
			}
			if (source is DataTable)
				return ((DataTable)source).DefaultView;
			if (source is IListSource)
				return ((IListSource)source).GetList();
			return source as IEnumerable;
		}

		private static PropertyDescriptorCollection GetFields(IEnumerable data)
		{
			if (data is ITypedList)
				return ((ITypedList)data).GetItemProperties(null);
			foreach (object record in data)
				return TypeDescriptor.GetProperties(record);
			return PropertyDescriptorCollection.Empty;
		}

		private static UltraGridColumn FindColumn(UltraGridBand band, string fieldName)
		{
			foreach (UltraGridColumn column in band.Columns)
				if (string.Compare(column.BaseColumnName, fieldName, true, CultureInfo.InvariantCulture) == 0)
					return column;
			return band.Columns.FromKey(fieldName);
		}

		private static PropertyDescriptor FindField(PropertyDescriptorCollection fields, UltraGridColumn column)
		{
			PropertyDescriptor field = column.BaseColumnName.Length > 0 ? fields.Find(column.BaseColumnName, true) : null;
			return field != null ? field : fields.Find(column.Key, true);
		}

		protected override void PrepareControlHierarchy() { }

		/// <summary>Forgets the active and selected rows of the page that was shown before.</summary>
		internal void ResetRowsOld()
		{
			lo.ActiveRow = null;
			lo.ActiveCell = null;
			lo.SelectedRows.Clear();
			lo.SelectedCells.Clear();
		}

		/// <summary>Orders the top-level rows by band 0's sorted columns.</summary>
		internal void PerformGroupRows()
		{
			needPerformGroupRows = false;
			if (lo.Bands.Count == 0 || lo.Bands[0].SortedColumns.Count == 0)
				return;
			SortedColsCollection sorted = lo.Bands[0].SortedColumns;
			ArrayList rows = new ArrayList(lo.Rows.list);
			for (int i = 1; i < rows.Count; i++)
			{
				// insertion sort keeps rows that compare equal in their order
				UltraGridRow row = (UltraGridRow)rows[i];
				int j = i - 1;
				while (j >= 0 && CompareRows((UltraGridRow)rows[j], row, sorted) > 0)
				{
					rows[j + 1] = rows[j];
					j--;
				}
				rows[j + 1] = row;
			}
			lo.Rows.list.Clear();
			lo.Rows.list.AddRange(rows);
		}

		private static int CompareRows(UltraGridRow x, UltraGridRow y, SortedColsCollection sorted)
		{
			foreach (UltraGridColumn column in sorted)
			{
				int result = Comparer.Default.Compare(x.GetCellValue(column) is DBNull ? null : x.GetCellValue(column),
					y.GetCellValue(column) is DBNull ? null : y.GetCellValue(column));
				if (result != 0)
					return column.SortIndicator == SortIndicator.Descending ? -result : result;
			}
			return 0;
		}

		/// <summary>Hands every row, depth first, to the exporter.</summary>
		public void Export(IUltraGridExporter exporter)
		{
			exporter.BeginExport(lo, lo.Rows);
			ProcessRowParams processRowParams = new ProcessRowParams();
			bool cancelled = !ExportRows(exporter, lo.Rows, processRowParams);
			exporter.EndExport(cancelled);
		}

		private static bool ExportRows(IUltraGridExporter exporter, RowsCollection rows, ProcessRowParams processRowParams)
		{
			foreach (UltraGridRow row in rows)
			{
				processRowParams.Reset();
				exporter.ProcessRow(row, processRowParams);
				if (processRowParams.TerminateExport)
					return false;
				bool skipSiblings = processRowParams.SkipSiblings;
				if (!processRowParams.SkipDescendants && row.HasChildRows && !ExportRows(exporter, row.Rows, processRowParams))
					return false;
				if (skipSiblings)
					break;
			}
			return true;
		}

		#endregion

		#region Post-back

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if (Page != null)
				Page.RegisterRequiresPostBack(this);
		}

		/// <summary>The event pass over the changes LoadPostData applied.</summary>
		public void RaisePostDataChangedEvent()
		{
			ProcessChanges(lo.StateChanges, true);
		}

		/// <summary>
		/// A post-back aimed at the grid only submits the form: its changes travel in the hidden
		/// field and were handled by LoadPostData.
		/// </summary>
		public void RaisePostBackEvent(string eventArgument)
		{
		}

		/// <summary>The column of a level such as "band_0_col_3" (band index, column index).</summary>
		internal UltraGridColumn ResolveColumnLevel(string level)
		{
			ArrayList numbers = new ArrayList();
			foreach (string part in level.Split('_'))
			{
				int n;
				if (int.TryParse(part, out n))
					numbers.Add(n);
			}
			if (numbers.Count < 2)
				return null;
			UltraGridBand band = lo.Bands[(int)numbers[numbers.Count - 2]];
			return band == null ? null : band.Columns[(int)numbers[numbers.Count - 1]];
		}

		/// <summary>
		/// Sets the cell from posted text, converted to the column's data type with the given
		/// culture; empty text is null (an empty string for text columns). Marks the cell and its
		/// row changed. False when the text does not convert.
		/// </summary>
		internal bool SetCellValue(UltraGridCell cell, string text, CultureInfo culture)
		{
			Type type = cell.Column == null ? typeof(string) : cell.Column.internalDataType;
			object value;
			if (text == null || text.Length == 0)
				value = type == typeof(string) ? (object)"" : null;
			else if (type == typeof(string) || type == typeof(object))
				value = text;
			else
			{
				try
				{
					value = TypeDescriptor.GetConverter(type).ConvertFromString(null, culture, text);
				}
				catch (Exception)
				{
					return false;
				}
			}
			cell.Value = value;
			cell.DataChanged = true;
			if (cell.Row != null && cell.Row.DataChanged == DataChanged.None)
				cell.Row.DataChanged = DataChanged.Modified;
			return true;
		}

		/// <summary>The posted key values, converted to the types of the band's columns of the same keys.</summary>
		internal object[] CreateDataKeyArray(UltraGridBand band, string[] keys)
		{
			string[] fields = DataKeyField.Split(',');
			object[] result = new object[keys.Length];
			for (int i = 0; i < keys.Length; i++)
			{
				UltraGridColumn column = band == null || i >= fields.Length ? null : band.Columns.FromKey(fields[i].Trim());
				result[i] = keys[i];
				if (column != null && column.internalDataType != typeof(string))
				{
					try { result[i] = TypeDescriptor.GetConverter(column.internalDataType).ConvertFromInvariantString(keys[i]); }
					catch (Exception) { }
				}
			}
			return result;
		}

		internal static object CreateCollectionChangeTriplet(CollectionChangeAction action, int index, int newIndex)
		{
			return new Triplet(action, index, newIndex);
		}

		#endregion

		#region Rendering

		/// <summary>Names the hidden field, and registers the client script and the post-back function.</summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			lo.Name = ClientID.Replace("_", "x");
			Page.ClientScript.RegisterClientScriptInclude(typeof(UltraWebGrid), RenderDHTMLGrid.ScriptResource, RenderDHTMLGrid.ScriptUrl(this));
			Page.ClientScript.GetPostBackEventReference(this, "");
		}

		protected override void Render(HtmlTextWriter writer)
		{
			new RenderDHTMLGrid(this).Render(writer);
		}

		#endregion

		#region View state

		protected override void TrackViewState()
		{
			base.TrackViewState();
			((IStateManager)lo).TrackViewState();
		}

		protected override object SaveViewState()
		{
			object own = base.SaveViewState();
			object layout = ((IStateManager)lo).SaveViewState();
			return own == null && layout == null ? null : new Pair(own, layout);
		}

		protected override void LoadViewState(object savedState)
		{
			Pair state = savedState as Pair;
			if (state == null)
			{
				base.LoadViewState(savedState);
				return;
			}
			base.LoadViewState(state.First);
			if (state.Second != null)
				((IStateManager)lo).LoadViewState(state.Second);
		}

		#endregion

		#region Calc manager

		internal void RegisterWithCalcManager()
		{
			if (calcManager != null)
				lo.RehookWithCalcManager(null);
		}

		internal void UnRegisterFromCalcManager()
		{
			if (calcManager != null)
				foreach (UltraGridBand band in lo.Bands)
					foreach (UltraGridColumn column in band.Columns)
						column.RemoveReferenceFromCalcNetwork();
		}

		#endregion

		#region Interface members

		/// <summary>Tells a designer host that the grid changed.</summary>
		internal void RaiseComponentChanged()
		{
			IComponentChangeService service = Site == null ? null : (IComponentChangeService)Site.GetService(typeof(IComponentChangeService));
			if (service != null)
				service.OnComponentChanged(this, null, null, null);
		}

		/// <summary>The grid validates no licence.</summary>
		UltraLicense IUltraLicensedComponent.License { get { return null; } }

		/// <summary>The client-side event handler names of the layout.</summary>
		object IGetClientSideEvents.GetClientSideEvents() { return lo.ClientSideEvents; }

		/// <summary>The name the client script knows the grid by.</summary>
		string IGetClientSideEvents.GetClientSideControlName() { return ClientID; }

		System.Xml.XmlDocument Infragistics.WebUI.Util.Serialization.ISupportPresetSerialization.FilterDocument { get { return null; } }

		/// <summary>Which style Resolve returns: the row (cell) style, the header's or the footer's.</summary>
		public StyleContext Context
		{
			get { return styleContext; }
			set { styleContext = value; }
		}

		/// <summary>The merged style of a column (for the current Context) or of a cell.</summary>
		public GridItemStyle Resolve(object item)
		{
			UltraGridCell cell = item as UltraGridCell;
			UltraGridColumn column = cell != null ? cell.Column : item as UltraGridColumn;
			if (column == null)
				return new GridItemStyle();
			if (cell != null || styleContext == StyleContext.Row)
				return column.CellStyleMerged;
			return styleContext == StyleContext.Header ? column.HeaderStyleMerged : column.FooterStyleMerged;
		}

		#endregion
	}
}
