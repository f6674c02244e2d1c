/*
 * Each band keeps its settings in a StateBag under their property names, and getters return a
 * default (NotSet, empty or null) when a key is absent; the Resolved getters then fall back to the
 * layout's defaults. A band reaches its layout only through the BandsCollection whose Add set its
 * back-reference, so members that use Layout need the band to be added first. View state passes
 * from the collection down to each band as a two-part array of bag state and column state, and
 * loading creates any band the collection lacks.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.Collections;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using Infragistics.WebUI.Shared;

	/// <summary>
	/// One level of the grid's data: its columns, its sort and its settings. Band 0 holds the
	/// top-level rows, band 1 their child rows, and so on.
	/// </summary>
	public class UltraGridBand : IStateManager
	{
		/// <summary>
		/// Keys are compared case-sensitively; every setting below is stored here under its own
		/// property name.
		/// </summary>
		private StateBag viewState = new StateBag(false);
		private bool isTrackingViewState;
		private ColumnsCollection columns;
		private SortedColsCollection sortedColumns = new SortedColsCollection();
		private GridItemStyle footerStyle, formulaErrorStyle;
		private Infragistics.WebUI.UltraWebGrid.UltraCalc.ColumnReference calcReference;
		/// <summary>
		/// Set only by BandsCollection.Add; while null, Layout returns null and Index returns -1.
		/// </summary>
		internal BandsCollection bands;
		internal string columnsOrder = "";
		internal string sortOrder = "";
		internal string lastKey = "";
		private int groupByHierarchyVersion;

		public UltraGridBand() : this(false) { }

		public UltraGridBand(bool bTrackViewState)
		{
			// Columns must exist before tracking starts, because TrackViewState forwards to them.
			columns = new ColumnsCollection(this);
			if (bTrackViewState)
				((IStateManager)this).TrackViewState();
		}

		/// <summary>The layout the band belongs to, or null before it is added to one.</summary>
		public UltraGridLayout Layout { get { return bands == null ? null : bands.lo; } }

		/// <summary>Position of the band in the layout's Bands.</summary>
		public int Index { get { return bands == null ? -1 : bands.IndexOf(this); } }

		/// <summary>Key of the band, the name of its data table when bound.</summary>
		public string Key
		{
			get { object o = viewState["Key"]; return o == null ? "" : (string)o; }
			set { viewState["Key"] = value; }
		}

		/// <summary>Name of the data table the band was bound to.</summary>
		public string BaseTableName
		{
			get { object o = viewState["BaseTableName"]; return o == null ? "" : (string)o; }
			set { viewState["BaseTableName"] = value; }
		}

		public ColumnsCollection Columns { get { return columns; } }

		/// <summary>The columns the band's rows are sorted (and grouped) by, in order.</summary>
		public SortedColsCollection SortedColumns { get { return sortedColumns; } }

		/// <summary>
		/// Returns def both when the key is absent and when it holds null, so AllowSorting reads
		/// NotSet until it is set.
		/// </summary>
		private object Get(string name, object def) { object o = viewState[name]; return o == null ? def : o; }

		public AllowSizing AllowColSizing
		{
			get { return (AllowSizing)Get("AllowColSizing", AllowSizing.NotSet); }
			set { viewState["AllowColSizing"] = value; }
		}

		public AllowSorting AllowSorting
		{
			get { return (AllowSorting)Get("AllowSorting", AllowSorting.NotSet); }
			set { viewState["AllowSorting"] = value; }
		}

		public AllowUpdate AllowUpdate
		{
			get { return (AllowUpdate)Get("AllowUpdate", AllowUpdate.NotSet); }
			set { viewState["AllowUpdate"] = value; }
		}

		/// <summary>The band's AllowUpdate, or the layout default when it is NotSet.</summary>
		public AllowUpdate AllowUpdateResolved
		{
			// The band's own value wins unless it is NotSet; a NotSet band with no layout yet
			// returns NotSet instead of a default.
			get { return AllowUpdate != AllowUpdate.NotSet || Layout == null ? AllowUpdate : Layout.AllowUpdateDefault; }
		}

		public BorderCollapse BorderCollapse
		{
			get { return (BorderCollapse)Get("BorderCollapse", BorderCollapse.NotSet); }
			set { viewState["BorderCollapse"] = value; }
		}

		public Expandable Expandable
		{
			get { return (Expandable)Get("Expandable", Expandable.NotSet); }
			set { viewState["Expandable"] = value; }
		}

		public Expandable ExpandableResolved
		{
			get { return Expandable != Expandable.NotSet || Layout == null ? Expandable : Layout.ExpandableDefault; }
		}

		public ShowMarginInfo ColFootersVisible
		{
			get { return (ShowMarginInfo)Get("ColFootersVisible", ShowMarginInfo.NotSet); }
			set { viewState["ColFootersVisible"] = value; }
		}

		public ShowMarginInfo ColFootersVisibleResolved
		{
			get { return ColFootersVisible != ShowMarginInfo.NotSet || Layout == null ? ColFootersVisible : Layout.ColFootersVisibleDefault; }
		}

		public ShowMarginInfo ColHeadersVisible
		{
			get { return (ShowMarginInfo)Get("ColHeadersVisible", ShowMarginInfo.NotSet); }
			set { viewState["ColHeadersVisible"] = value; }
		}

		public ShowMarginInfo ColHeadersVisibleResolved
		{
			get { return ColHeadersVisible != ShowMarginInfo.NotSet || Layout == null ? ColHeadersVisible : Layout.ColHeadersVisibleDefault; }
		}

		public SelectType SelectTypeCol
		{
			get { return (SelectType)Get("SelectTypeCol", SelectType.NotSet); }
			set { viewState["SelectTypeCol"] = value; }
		}

		public Unit DefaultColWidth
		{
			get { return (Unit)Get("DefaultColWidth", Unit.Empty); }
			set { viewState["DefaultColWidth"] = value; }
		}

		public string NullText
		{
			get { return (string)Get("NullText", null); }
			set { viewState["NullText"] = value; }
		}

		public string NullTextResolved
		{
			// Only null counts as unset here, so a band NullText of "" is kept and does not fall
			// back to the layout's NullTextDefault.
			get { return NullText != null || Layout == null ? NullText : Layout.NullTextDefault; }
		}

		internal int CurrentRowNumber;

		public GridItemStyle FooterStyle
		{
			get
			{
				// The style is created with the band's current tracking state; TrackViewState does
				// not reach styles, so one created before tracking starts stays untracked.
				if (footerStyle == null)
					footerStyle = new GridItemStyle(isTrackingViewState);
				return footerStyle;
			}
		}
		/// <summary>
		/// Lets callers test for a footer style without the getter creating an empty one.
		/// </summary>
		public bool HasFooterStyle { get { return footerStyle != null; } }

		public GridItemStyle FormulaErrorStyle
		{
			get
			{
				if (formulaErrorStyle == null)
					formulaErrorStyle = new GridItemStyle(isTrackingViewState);
				return formulaErrorStyle;
			}
		}
		public bool HasFormulaErrorStyle { get { return formulaErrorStyle != null; } }

		internal GridItemStyle FormulaErrorStyleMerged
		{
			// Uses the layout's default when the band has no style of its own, so it needs the
			// band to be in a layout.
			get { return HasFormulaErrorStyle ? FormulaErrorStyle : Layout.FormulaErrorStyleDefault; }
		}

		internal GridItemStyle RowStyleMerged { get { return Layout.RowStyleDefault; } }
		internal GridItemStyle SelectedRowStyleMerged { get { return Layout.SelectedRowStyleDefault; } }

		internal Infragistics.WebUI.UltraWebGrid.UltraCalc.ColumnReference CalcReference
		{
			get { return calcReference; }
		}

		/// <summary>
		/// Clears the band's reference and then each column's, so that none keeps a reference from
		/// the earlier calc network.
		/// </summary>
		internal void ResetCalcReference()
		{
			calcReference = null;
			foreach (UltraGridColumn column in columns)
				column.ResetCalcReference();
		}

		internal void BumpGroupByHierarchyVersion()
		{
			++groupByHierarchyVersion;
		}

		/// <summary>
		/// Adds a new empty row at the end of the band's rows (band 0 only: the layout's rows),
		/// with one cell per column holding the column's default value.
		/// </summary>
		public UltraGridRow AddNew()
		{
			// Requires the band to be in a layout, because the row goes into Layout.Rows; cells
			// are appended in column order, so cell i belongs to column i, as RenderRow expects.
			UltraGridRow row = new UltraGridRow(isTrackingViewState);
			RowsCollection rows = Layout.Rows;
			rows.Add(row, true, false);
			for (int i = 0; i < columns.Count; i++)
				row.Cells.Add().Value = columns[i].DefaultValue;
			return row;
		}

		/// <summary>Enumerates every row of this band, at any depth of the layout's rows.</summary>
		public UltraGridRowsEnumerator GetRowsEnumerator()
		{
			return new UltraGridRowsEnumerator(this);
		}

		/// <summary>
		/// The heading of a group-by row from the layout's mask, e.g. "[caption] : [value] ([count])".
		/// </summary>
		public string GroupByFormat(string caption, string value, int count, RowsCollection rows)
		{
			// Example: mask "[caption] : [value] ([count])" with caption "City", value "Oslo" and
			// count 3 gives "City : Oslo (3)"; with no layout the static default mask is used.
			string mask = Layout == null ? UltraGridLayout.groupByRowDescriptionMaskDefault : Layout.GroupByRowDescriptionMaskDefault;
			return mask.Replace("[caption]", caption).Replace("[value]", value).Replace("[count]", count.ToString());
		}

		public void CopyFrom(UltraGridBand source)
		{
			// Keys that only this band has are left in place; only the keys present in the source
			// are overwritten.
			foreach (string key in source.viewState.Keys)
				viewState[key] = source.viewState[key];
			columns.Clear();
			foreach (UltraGridColumn column in source.Columns)
			{
				// Each copy is added to Columns before CopyFrom fills it, and it tracks view state
				// if this band does.
				UltraGridColumn copy = new UltraGridColumn(isTrackingViewState);
				columns.Add(copy);
				copy.CopyFrom(column);
			}
		}

		#region IStateManager

		bool IStateManager.IsTrackingViewState { get { return isTrackingViewState; } }

		void IStateManager.TrackViewState()
		{
			// Starts tracking on the bag and then on the columns; the lazily created styles are
			// not included.
			isTrackingViewState = true;
			((IStateManager)viewState).TrackViewState();
			((IStateManager)columns).TrackViewState();
		}

		object IStateManager.SaveViewState()
		{
			// The order is fixed: bag state first and column state second, as LoadViewState reads
			// them back.
			return new object[] { ((IStateManager)viewState).SaveViewState(), ((IStateManager)columns).SaveViewState() };
		}

		void IStateManager.LoadViewState(object state)
		{
			object[] parts = (object[])state;
			// The bag part can be null when the bag had nothing to save, so it is loaded only when
			// present; columns are always loaded.
			if (parts[0] != null)
				((IStateManager)viewState).LoadViewState(parts[0]);
			((IStateManager)columns).LoadViewState(parts[1]);
		}

		#endregion
	}

	/// <summary>The bands of a layout.</summary>
	public class BandsCollection : GridCollection
	{
		internal UltraGridLayout lo;

		public UltraGridBand this[int index] { get { return (UltraGridBand)Get(index); } }

		public void Add(UltraGridBand band)
		{
			// The back-reference is set before the band is listed, so Layout and Index work as
			// soon as Add returns.
			band.bands = this;
			list.Add(band);
		}

		public void Clear()
		{
			list.Clear();
		}

		/// <summary>
		/// Bands declared in markup go through Add, so they get their back-reference as well.
		/// </summary>
		protected override void AddParsed(object item) { Add((UltraGridBand)item); }

		protected override object SaveItem(object item) { return ((IStateManager)item).SaveViewState(); }

		protected override object LoadItem(int index, object state)
		{
			// GridCollection loads the states in index order, so each missing index equals Count;
			// for example, three saved states loaded into one band append bands 1 and 2, each
			// tracking view state.
			if (index >= Count)
				Add(new UltraGridBand(true));
			((IStateManager)this[index]).LoadViewState(state);
			return this[index];
		}

		/// <summary>
		/// Starts tracking on each band, which forwards to that band's bag and columns.
		/// </summary>
		protected override void TrackItem(object item) { ((IStateManager)item).TrackViewState(); }
	}
}
