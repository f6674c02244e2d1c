/*
 * Holds a band's columns in order and finds them by index or key. Columns reach the collection
 * through Add and Insert, or through the explicit IList members when the page parser fills columns
 * declared in markup. Once view-state tracking starts, every existing and later inserted column
 * tracks its own state. SaveViewState writes one entry per column by position, and LoadViewState
 * reads them back in that order, appending columns for extra entries. SortedColsCollection is a
 * thin ordered list of columns over the shared GridCollection list.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.Collections;
	using System.Web.UI;
	using Infragistics.WebUI.Shared;

	/// <summary>The columns of a band, found by index or by key.</summary>
	public class ColumnsCollection : KeyedObjectCollectionBase, IStateManager, IList
	{
		private UltraGridBand band;
		private bool isTrackingViewState;

		/// <summary>Changes logged while tracking (column moves).</summary>
		internal ArrayList changes = new ArrayList();

		public ColumnsCollection(UltraGridBand band) { this.band = band; }

		public UltraGridBand Band { get { return band; } }

		/// <summary>True once the collection is in use, so columns added to it are initialized at once.</summary>
		public bool IsInitialized { get { return true; } }

		/// <summary>
		/// An index out of range gives null rather than throwing; with 3 columns, index 3 or -1
		/// reads as null.
		/// </summary>
		public UltraGridColumn this[int index] { get { return index >= 0 && index < Count ? (UltraGridColumn)GetItem(index) : null; } }

		/// <summary>The column whose Key matches (case-insensitively), or null.</summary>
		public UltraGridColumn FromKey(string key) { return (UltraGridColumn)GetItem(key); }

		public void Add(UltraGridColumn column)
		{
			// Inserting at Count appends the column at the end.
			Insert(Count, column, true);
		}

		public void Insert(int index, UltraGridColumn column, bool logChange)
		{
			InternalInsert(index, column);
			column.setPrimaryCollection(this);
			// A column added after tracking began must track too, or changes made to it later
			// would be left out of the saved state.
			if (isTrackingViewState)
				((IStateManager)column).TrackViewState();
		}

		public void RemoveAt(int index, bool logChange) { InternalRemoveAt(index); }

		public void Clear() { InternalClear(); }

		#region IList (how the page parser fills the columns declared in markup)

		object IList.this[int index] { get { return this[index]; } set { throw new NotSupportedException(); } }
		bool IList.IsFixedSize { get { return false; } }
		bool IList.IsReadOnly { get { return false; } }
		/// <summary>
		/// Add appends, so the new column's index is the last one.
		/// </summary>
		int IList.Add(object item) { Add((UltraGridColumn)item); return Count - 1; }
		void IList.Clear() { Clear(); }
		bool IList.Contains(object item) { return IndexOf(item as UltraGridColumn) >= 0; }
		int IList.IndexOf(object item) { return IndexOf(item as UltraGridColumn); }
		void IList.Insert(int index, object item) { Insert(index, (UltraGridColumn)item, true); }
		/// <summary>
		/// An item not in the collection gives -1 and nothing is removed.
		/// </summary>
		void IList.Remove(object item) { int i = IndexOf(item as UltraGridColumn); if (i >= 0) RemoveAt(i, true); }
		void IList.RemoveAt(int index) { RemoveAt(index, true); }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		void ICollection.CopyTo(Array array, int index) { foreach (object item in this) array.SetValue(item, index++); }

		#endregion

		bool IStateManager.IsTrackingViewState { get { return isTrackingViewState; } }

		void IStateManager.TrackViewState()
		{
			isTrackingViewState = true;
			// Tracking reaches columns already present here; columns added later start tracking in
			// Insert.
			foreach (UltraGridColumn column in this)
				((IStateManager)column).TrackViewState();
		}

		/// <summary>One entry per column, in order.</summary>
		object IStateManager.SaveViewState()
		{
			// Entry i belongs to column i, so LoadViewState depends on the columns keeping the
			// same order.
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
				// With 5 saved entries and 3 columns, columns 3 and 4 are appended before their
				// state is loaded, so this[i] is never null below.
				if (i >= Count)
					Add(new UltraGridColumn(true));
				// A null entry leaves that column as it is.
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
