namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.Collections;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using Infragistics.WebUI.Shared;

	/// <summary>
	/// A row of the grid: its cells (one per column of its band, in column order) and its child
	/// rows in the next band.
	/// </summary>
	public class UltraGridRow : IStateManager
	{
		private StateBag viewState;
		private bool isTrackingViewState;
		private CellsCollection cells;
		internal RowsCollection rows;
		private RowsCollection parentCollection;
		private GridItemStyle style;
		private DataChanged dataChanged = DataChanged.None;

		public UltraGridRow() : this(false) { }

		public UltraGridRow(bool bTrackViewState)
		{
			cells = new CellsCollection(this);
			if (bTrackViewState)
				TrackViewState();
		}

		/// <summary>The row's own settings that travel in view state.</summary>
		protected StateBag ViewState
		{
			get
			{
				if (viewState == null)
				{
					viewState = new StateBag(false);
					if (isTrackingViewState)
						((IStateManager)viewState).TrackViewState();
				}
				return viewState;
			}
		}

		public CellsCollection Cells { get { return cells; } }

		/// <summary>The child rows, in the band after this row's band.</summary>
		public RowsCollection Rows
		{
			get
			{
				if (rows == null)
				{
					rows = new RowsCollection(isTrackingViewState);
					rows.owner = this;
				}
				return rows;
			}
		}

		public RowsCollection ParentCollection { get { return parentCollection; } }

		public void setParentCollection(RowsCollection rows) { parentCollection = rows; }

		public UltraGridBand Band { get { return parentCollection == null ? null : parentCollection.Band; } }

		public UltraGridRow ParentRow { get { return parentCollection == null ? null : parentCollection.Owner; } }

		public bool HasParent { get { return ParentRow != null; } }

		public bool HasChildRows { get { return rows != null && rows.Count > 0; } }

		/// <summary>Position in the parent collection, -1 when in none.</summary>
		public int Index { get { return parentCollection == null ? -1 : parentCollection.IndexOf(this); } }

		/// <summary>Depth of the row: 0 for top-level rows.</summary>
		public int Level { get { return ParentRow == null ? 0 : ParentRow.Level + 1; } }

		public UltraGridRow NextRow { get { return parentCollection == null ? null : parentCollection[Index + 1]; } }

		public DataChanged DataChanged
		{
			get { return dataChanged; }
			set { dataChanged = value; }
		}

		/// <summary>The data key of the row's record (one value, or an array for several key fields).</summary>
		public object DataKey
		{
			get { return ViewState["DataKey"]; }
			set { ViewState["DataKey"] = value; }
		}

		public bool Expanded
		{
			get { object o = ViewState["Expanded"]; return o != null && (bool)o; }
			set { ViewState["Expanded"] = value; }
		}

		public bool Selected
		{
			get { object o = ViewState["Selected"]; return o != null && (bool)o; }
			set
			{
				ViewState["Selected"] = value;
				UltraGridLayout layout = Band == null ? null : Band.Layout;
				if (layout != null && value != layout.SelectedRows.Contains(this))
				{
					if (value)
						layout.SelectedRows.Add(this);
					else
						layout.SelectedRows.Remove(this);
				}
			}
		}

		public bool Hidden
		{
			get { object o = ViewState["Hidden"]; return o != null && (bool)o; }
			set { ViewState["Hidden"] = value; }
		}

		public Unit Height
		{
			get { object o = ViewState["Height"]; return o == null ? Unit.Empty : (Unit)o; }
			set { ViewState["Height"] = value; }
		}

		public GridItemStyle Style
		{
			get
			{
				if (style == null)
					style = new GridItemStyle(isTrackingViewState);
				return style;
			}
		}

		public object GetCellValue(UltraGridColumn column)
		{
			UltraGridCell cell = cells[column.Index];
			return cell == null ? null : cell.Value;
		}

		public string GetCellText(UltraGridColumn column)
		{
			UltraGridCell cell = cells[column.Index];
			return cell == null ? "" : cell.Text;
		}

		/// <summary>
		/// The row's index path from the top, e.g. "2_0_5"; with a leading separator when asked,
		/// as the layout stores it for the active row and cell.
		/// </summary>
		public string GetRowLevel(bool withSeparator)
		{
			string level = ParentRow == null ? Index.ToString() : ParentRow.GetRowLevel(false) + "_" + Index;
			return withSeparator ? "_" + level : level;
		}

		public void CopyFrom(UltraGridRow source)
		{
			if (source.viewState != null)
				foreach (string key in source.viewState.Keys)
					ViewState[key] = source.viewState[key];
			cells.Clear();
			foreach (UltraGridCell cell in source.Cells)
				cells.Add().Value = cell.Value;
			dataChanged = source.dataChanged;
			if (source.HasChildRows)
			{
				Rows.Clear();
				foreach (UltraGridRow child in source.Rows)
				{
					UltraGridRow copy = new UltraGridRow(isTrackingViewState);
					Rows.Add(copy, true, false);
					copy.CopyFrom(child);
				}
			}
		}

		#region IStateManager

		public bool IsTrackingViewState { get { return isTrackingViewState; } }

		public void TrackViewState()
		{
			isTrackingViewState = true;
			if (viewState != null)
				((IStateManager)viewState).TrackViewState();
			if (rows != null)
				((IStateManager)rows).TrackViewState();
		}

		/// <summary>The row's settings, its cell values and its child rows.</summary>
		public object SaveViewState()
		{
			object[] values = new object[cells.Count];
			for (int i = 0; i < values.Length; i++)
				values[i] = cells[i].Value;
			return new object[] {
				viewState == null ? null : ((IStateManager)viewState).SaveViewState(),
				values,
				HasChildRows ? ((IStateManager)rows).SaveViewState() : null };
		}

		public void LoadViewState(object savedState)
		{
			object[] parts = (object[])savedState;
			if (parts[0] != null)
				((IStateManager)ViewState).LoadViewState(parts[0]);
			cells.Clear();
			foreach (object value in (object[])parts[1])
				cells.Add().Value = value;
			if (parts[2] != null)
				((IStateManager)Rows).LoadViewState(parts[2]);
		}

		#endregion
	}

	/// <summary>A collection of rows: the layout's top-level rows, or a row's child rows.</summary>
	public class RowsCollection : GridCollection
	{
		private UltraGridBand band;
		internal UltraGridRow owner;
		internal int CurrentRowNumber;

		public RowsCollection() { }

		public RowsCollection(bool bTrackViewState)
		{
			if (bTrackViewState)
				((IStateManager)this).TrackViewState();
		}

		/// <summary>The band of the rows: set for the top level, the owner's next band for child rows.</summary>
		public UltraGridBand Band
		{
			get
			{
				if (band == null && owner != null && owner.Band != null)
				{
					UltraGridLayout layout = owner.Band.Layout;
					int next = owner.Band.Index + 1;
					if (layout != null && next < layout.Bands.Count)
						band = layout.Bands[next];
				}
				return band;
			}
			set { band = value; }
		}

		/// <summary>The row whose children these are, null at the top level.</summary>
		public UltraGridRow Owner { get { return owner; } }

		public UltraGridRow this[int index] { get { return (UltraGridRow)Get(index); } }

		public void Add(UltraGridRow row) { Add(row, true, false); }

		public void Add(UltraGridRow row, bool trackViewState, bool reserved)
		{
			Insert(list.Count, row, trackViewState);
		}

		public void Insert(int index, UltraGridRow row, bool trackViewState)
		{
			list.Insert(index, row);
			row.setParentCollection(this);
			if (IsTrackingViewState && !row.IsTrackingViewState)
				row.TrackViewState();
		}

		public void Remove(UltraGridRow row) { list.Remove(row); }

		public void Remove(UltraGridRow row, bool logChange) { list.Remove(row); }

		public void Clear() { list.Clear(); }

		protected override object SaveItem(object item) { return ((UltraGridRow)item).SaveViewState(); }

		protected override object LoadItem(int index, object state)
		{
			if (index == 0)
				list.Clear();
			UltraGridRow row = new UltraGridRow(true);
			Add(row);
			row.LoadViewState(state);
			return row;
		}

		protected override void TrackItem(object item) { ((UltraGridRow)item).TrackViewState(); }
	}

	/// <summary>Walks every row of one band, depth first through the layout's rows.</summary>
	public class UltraGridRowsEnumerator
	{
		private ArrayList rows = new ArrayList();
		private int position = -1;

		public UltraGridRowsEnumerator(UltraGridBand band)
		{
			if (band.Layout != null)
				Collect(band.Layout.Rows, band);
		}

		private void Collect(RowsCollection collection, UltraGridBand band)
		{
			foreach (UltraGridRow row in collection)
			{
				if (row.Band == band)
					rows.Add(row);
				else if (row.HasChildRows)
					Collect(row.Rows, band);
			}
		}

		public bool MoveNext() { return ++position < rows.Count; }

		public UltraGridRow Current { get { return (UltraGridRow)rows[position]; } }
	}
}
