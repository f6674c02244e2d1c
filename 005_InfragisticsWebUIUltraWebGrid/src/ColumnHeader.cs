/*
 * Holds the header and footer parts of a grid column, along with value lists and the templated
 * column type. ColumnCaption keeps its caption and flags in a StateBag and creates its style on
 * first read. The merged styles copy the column's own style, then merge in the layout default
 * reached through Column.Band.Layout, and cache the result. Each type implements IStateManager by
 * hand: a caption saves a two-slot array of bag state and style state, while a value list saves
 * its items as alternating value and text entries. SetColumn must run before the resolved or
 * merged members can reach any layout default.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.Collections;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using Infragistics.WebUI.Shared;

	/// <summary>Common part of a column's header and footer: caption, style, view state.</summary>
	public abstract class ColumnCaption : IStateManager
	{
		/// <summary>
		/// false makes the StateBag keys case-sensitive.
		/// </summary>
		private StateBag viewState = new StateBag(false);
		private bool isTrackingViewState;
		/// <summary>
		/// styleMerged is built once on first read. Later changes to Style are not seen until Reset
		/// or the setter replaces it.
		/// </summary>
		private GridItemStyle style, styleMerged;
		private UltraGridColumn column;

		protected StateBag ViewState { get { return viewState; } }

		/// <summary>The column this header or footer belongs to.</summary>
		public UltraGridColumn Column { get { return column; } }

		/// <summary>The columns collection of the owning column.</summary>
		public ColumnsCollection PrimaryCollection { get { return column == null ? null : column.Band == null ? null : column.Band.Columns; } }

		public void SetColumn(UltraGridColumn column) { this.column = column; }

		public string Caption
		{
			// A caption that was never set reads as "", not null.
			get { object o = viewState["Caption"]; return o == null ? "" : (string)o; }
			set { viewState["Caption"] = value; }
		}

		public GridItemStyle Style
		{
			get
			{
				if (style == null)
					style = new GridItemStyle(isTrackingViewState);
				return style;
			}
			set { style = value; }
		}

		/// <summary>
		/// Lets callers test for an own style without the Style getter creating one.
		/// </summary>
		public bool HasStyle { get { return style != null; } }

		/// <summary>The style with the layout's defaults merged in, built once.</summary>
		public GridItemStyle StyleMerged
		{
			get
			{
				if (styleMerged == null)
				{
					styleMerged = new GridItemStyle();
					// The own style is copied first and the layout default merged after. With no
					// column, band or layout, the result is just a copy of the own style, or
					// empty.
					if (HasStyle)
						styleMerged.CopyFrom(Style);
					UltraGridLayout layout = column == null || column.Band == null ? null : column.Band.Layout;
					if (layout != null)
						styleMerged.MergeWith(DefaultStyle(layout));
				}
				return styleMerged;
			}
			set { styleMerged = value; }
		}

		protected abstract GridItemStyle DefaultStyle(UltraGridLayout layout);

		public virtual void Reset()
		{
			// Clears the bag and both styles; the merged cache is rebuilt at its next read.
			// ColumnHeader's selected styles are not touched here.
			viewState.Clear();
			style = null;
			styleMerged = null;
		}

		public void CopyFrom(ColumnCaption source)
		{
			// Copies key by key, so keys missing from the source keep their current values here.
			// The merged cache is not reset.
			foreach (string key in source.viewState.Keys)
				viewState[key] = source.viewState[key];
			if (source.HasStyle)
				Style.CopyFrom(source.Style);
		}

		/// <summary>Marks every value dirty so the whole state is saved next time.</summary>
		public void SetDirty()
		{
			foreach (string key in viewState.Keys)
				viewState.SetItemDirty(key, true);
		}

		bool IStateManager.IsTrackingViewState { get { return isTrackingViewState; } }

		void IStateManager.TrackViewState()
		{
			// The flag is set first so that a style created later by the Style getter is made with
			// tracking on.
			isTrackingViewState = true;
			((IStateManager)viewState).TrackViewState();
			if (HasStyle)
				((IStateManager)style).TrackViewState();
		}

		object IStateManager.SaveViewState()
		{
			object bag = ((IStateManager)viewState).SaveViewState();
			object styleState = HasStyle ? ((IStateManager)style).SaveViewState() : null;
			// Null when neither part has anything to save; otherwise a two-slot array of bag state
			// and style state.
			return bag == null && styleState == null ? null : new object[] { bag, styleState };
		}

		void IStateManager.LoadViewState(object state)
		{
			// Expects the two-slot array that SaveViewState returns. Style state goes through the
			// Style getter, which creates a style if none exists.
			object[] parts = (object[])state;
			if (parts[0] != null)
				((IStateManager)viewState).LoadViewState(parts[0]);
			if (parts[1] != null)
				((IStateManager)Style).LoadViewState(parts[1]);
		}
	}

	/// <summary>The header of a column.</summary>
	public class ColumnHeader : ColumnCaption
	{
		private GridItemStyle selectedStyle, selectedStyleMerged;

		public HeaderClickAction ClickAction
		{
			get { object o = ViewState["ClickAction"]; return o == null ? HeaderClickAction.NotSet : (HeaderClickAction)o; }
			set { ViewState["ClickAction"] = value; }
		}

		/// <summary>The header's ClickAction, or the layout default when NotSet.</summary>
		public HeaderClickAction ClickActionResolved
		{
			get
			{
				UltraGridLayout layout = Column == null || Column.Band == null ? null : Column.Band.Layout;
				// Example: NotSet on a column with a layout gives layout.HeaderClickActionDefault;
				// NotSet with no layout stays NotSet.
				return ClickAction != HeaderClickAction.NotSet || layout == null ? ClickAction : layout.HeaderClickActionDefault;
			}
		}

		public bool Fixed
		{
			// A missing value reads as false.
			get { object o = ViewState["Fixed"]; return o != null && (bool)o; }
			set { ViewState["Fixed"] = value; }
		}

		public GridItemStyle SelectedStyle
		{
			get
			{
				// Made without the tracking flag. It is neither tracked nor saved by this class's
				// view-state methods.
				if (selectedStyle == null)
					selectedStyle = new GridItemStyle();
				return selectedStyle;
			}
			set { selectedStyle = value; }
		}

		public bool HasSelectedStyle { get { return selectedStyle != null; } }

		public GridItemStyle SelectedStyleMerged
		{
			get
			{
				if (selectedStyleMerged == null)
				{
					selectedStyleMerged = new GridItemStyle();
					if (HasSelectedStyle)
						selectedStyleMerged.CopyFrom(SelectedStyle);
					UltraGridLayout layout = Column == null || Column.Band == null ? null : Column.Band.Layout;
					if (layout != null)
						selectedStyleMerged.MergeWith(layout.SelectedHeaderStyleDefault);
				}
				return selectedStyleMerged;
			}
			set { selectedStyleMerged = value; }
		}

		protected override GridItemStyle DefaultStyle(UltraGridLayout layout) { return layout.HeaderStyleDefault; }
	}

	/// <summary>The footer of a column.</summary>
	public class ColumnFooter : ColumnCaption
	{
		private Infragistics.WebUI.UltraWebGrid.UltraCalc.FormulaHolder formulaHolder;

		public SummaryInfo Total
		{
			get { object o = ViewState["Total"]; return o == null ? default(SummaryInfo) : (SummaryInfo)o; }
			set { ViewState["Total"] = value; }
		}

		internal Infragistics.WebUI.UltraWebGrid.UltraCalc.FormulaHolder FormulaHolder
		{
			get
			{
				// Created on first read with whatever Column holds at that moment, and kept
				// afterwards.
				if (formulaHolder == null)
					formulaHolder = new Infragistics.WebUI.UltraWebGrid.UltraCalc.FormulaHolder(Column);
				return formulaHolder;
			}
		}

		internal void OnInit() { }

		protected override GridItemStyle DefaultStyle(UltraGridLayout layout) { return layout.FooterStyleDefault; }
	}

	/// <summary>A pair of stored value and shown text of a column's value list.</summary>
	public class ValueListItem
	{
		public ValueListItem() { }
		public ValueListItem(object dataValue, string displayText) { DataValue = dataValue; DisplayText = displayText; }
		public object DataValue;
		public string DisplayText;
	}

	/// <summary>The stored values and texts of a drop-down column.</summary>
	public class ValueList : IStateManager
	{
		private ArrayList items = new ArrayList();
		private bool isTrackingViewState;

		public ValueList() { }

		public ValueList(bool bTrackViewState) { isTrackingViewState = bTrackViewState; }

		public UltraGridColumn Column;

		/// <summary>A web combo that edits the column instead of the list.</summary>
		public WebControl WebCombo;

		public ValueListDisplayStyle DisplayStyle = ValueListDisplayStyle.Default;

		/// <summary>
		/// Each read returns a new wrapper over the same list, so an Add through it changes this
		/// value list.
		/// </summary>
		public ValueListItemsCollection ValueListItems { get { return new ValueListItemsCollection(items); } }

		public void CopyFrom(ValueList source)
		{
			// Copies the list of references, so both lists share the item objects. Column and
			// WebCombo are not copied.
			items = new ArrayList(source.items);
			DisplayStyle = source.DisplayStyle;
		}

		public void SetDirty() { }

		bool IStateManager.IsTrackingViewState { get { return isTrackingViewState; } }
		void IStateManager.TrackViewState() { isTrackingViewState = true; }

		object IStateManager.SaveViewState()
		{
			// An empty list saves nothing.
			if (items.Count == 0)
				return null;
			// Example: two items become [v0, t0, v1, t1], an array of length 4.
			object[] state = new object[items.Count * 2];
			for (int i = 0; i < items.Count; i++)
			{
				state[2 * i] = ((ValueListItem)items[i]).DataValue;
				state[2 * i + 1] = ((ValueListItem)items[i]).DisplayText;
			}
			return state;
		}

		void IStateManager.LoadViewState(object state)
		{
			object[] values = (object[])state;
			items.Clear();
			// Clears the items first. Pairs are read while a full pair remains, so an odd trailing
			// entry is ignored.
			for (int i = 0; i + 1 < values.Length; i += 2)
				items.Add(new ValueListItem(values[i], (string)values[i + 1]));
		}
	}

	/// <summary>The items of a value list.</summary>
	public class ValueListItemsCollection
	{
		private ArrayList items;
		/// <summary>
		/// Wraps the caller's list by reference, not a copy.
		/// </summary>
		internal ValueListItemsCollection(ArrayList items) { this.items = items; }
		public int Count { get { return items.Count; } }
		public ValueListItem this[int index] { get { return (ValueListItem)items[index]; } }
		public void Add(object dataValue, string displayText) { items.Add(new ValueListItem(dataValue, displayText)); }
	}

	/// <summary>A column whose cells show a template.</summary>
	public class TemplatedColumn : UltraGridColumn
	{
		private ArrayList cellItems = new ArrayList();

		public TemplatedColumn() { }
		public TemplatedColumn(bool bTrackViewState) : base(bTrackViewState) { }

		/// <summary>The template of the cells.</summary>
		public ITemplate CellTemplate;

		/// <summary>The controls instantiated from the template, one per cell.</summary>
		public ArrayList CellItems { get { return cellItems; } }
	}
}
