namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.Collections;
	using System.Web.UI;
	using Infragistics.WebUI.Shared;

	/// <summary>The columns of a band, found by index or by key.</summary>
	public class ColumnsCollection : KeyedObjectCollectionBase, IStateManager
	{
		private UltraGridBand band;
		private bool isTrackingViewState;

		/// <summary>Changes logged while tracking (column moves).</summary>
		internal ArrayList changes = new ArrayList();

		public ColumnsCollection(UltraGridBand band) { this.band = band; }

		public UltraGridBand Band { get { return band; } }

		/// <summary>True once the collection is in use, so columns added to it are initialized at once.</summary>
		public bool IsInitialized { get { return true; } }

		public UltraGridColumn this[int index] { get { return index >= 0 && index < Count ? (UltraGridColumn)GetItem(index) : null; } }

		/// <summary>The column whose Key matches (case-insensitively), or null.</summary>
		public UltraGridColumn FromKey(string key) { return (UltraGridColumn)GetItem(key); }

		public void Add(UltraGridColumn column)
		{
			Insert(Count, column, true);
		}

		public void Insert(int index, UltraGridColumn column, bool logChange)
		{
			InternalInsert(index, column);
			column.setPrimaryCollection(this);
			if (isTrackingViewState)
				((IStateManager)column).TrackViewState();
		}

		public void RemoveAt(int index, bool logChange) { InternalRemoveAt(index); }

		public void Clear() { InternalClear(); }

		bool IStateManager.IsTrackingViewState { get { return isTrackingViewState; } }

		void IStateManager.TrackViewState()
		{
			isTrackingViewState = true;
			foreach (UltraGridColumn column in this)
				((IStateManager)column).TrackViewState();
		}

		/// <summary>One entry per column, in order.</summary>
		object IStateManager.SaveViewState()
		{
			object[] state = new object[Count];
			for (int i = 0; i < state.Length; i++)
				state[i] = ((IStateManager)this[i]).SaveViewState();
			return state;
		}

		/// <summary>Columns missing from the collection (not declared in the page) are created.</summary>
		void IStateManager.LoadViewState(object state)
		{
			object[] columns = (object[])state;
			for (int i = 0; i < columns.Length; i++)
			{
				if (i >= Count)
					Add(new UltraGridColumn(true));
				if (columns[i] != null)
					((IStateManager)this[i]).LoadViewState(columns[i]);
			}
		}
	}

	/// <summary>The columns a band is sorted or grouped by, in order.</summary>
	public class SortedColsCollection : GridCollection
	{
		public UltraGridColumn this[int index] { get { return (UltraGridColumn)Get(index); } }
		public void Add(UltraGridColumn column) { list.Add(column); }
		public void Insert(int index, UltraGridColumn column) { list.Insert(index, column); }
		public void Remove(UltraGridColumn column) { list.Remove(column); }
		public void Clear() { list.Clear(); }
	}
}
