namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.Collections;
	using System.Web.UI;

	/// <summary>
	/// Common list behind the grid's collections. An index out of range reads as null, as the
	/// row and cell resolvers expect. The view state is one entry per item, written by SaveItem
	/// and read back in order by LoadItem.
	/// </summary>
	public abstract class GridCollection : IList, IStateManager
	{
		internal ArrayList list = new ArrayList();
		private bool isTrackingViewState;

		/// <summary>Changes logged while tracking (column and cell moves).</summary>
		internal ArrayList changes = new ArrayList();

		public int Count { get { return list.Count; } }

		protected object Get(int index)
		{
			return index >= 0 && index < list.Count ? list[index] : null;
		}

		public int IndexOf(object item) { return list.IndexOf(item); }

		public bool Contains(object item) { return list.Contains(item); }

		public IEnumerator GetEnumerator() { return list.GetEnumerator(); }

		internal bool IsTrackingViewState { get { return isTrackingViewState; } }

		/// <summary>Adds an item the page parser made from markup (a collection's inner element).</summary>
		protected virtual void AddParsed(object item) { list.Add(item); }

		#region IList (how the page parser fills a collection declared in markup)

		object IList.this[int index] { get { return list[index]; } set { list[index] = value; } }
		bool IList.IsFixedSize { get { return false; } }
		bool IList.IsReadOnly { get { return false; } }
		int IList.Add(object item) { AddParsed(item); return list.Count - 1; }
		void IList.Clear() { list.Clear(); }
		void IList.Insert(int index, object item) { list.Insert(index, item); }
		void IList.Remove(object item) { list.Remove(item); }
		void IList.RemoveAt(int index) { list.RemoveAt(index); }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return list; } }
		void ICollection.CopyTo(Array array, int index) { list.CopyTo(array, index); }

		#endregion

		protected virtual object SaveItem(object item) { return null; }
		protected virtual object LoadItem(int index, object state) { return null; }
		protected virtual void TrackItem(object item) { }

		bool IStateManager.IsTrackingViewState { get { return isTrackingViewState; } }

		void IStateManager.TrackViewState()
		{
			isTrackingViewState = true;
			foreach (object item in list)
				TrackItem(item);
		}

		object IStateManager.SaveViewState()
		{
			object[] state = new object[list.Count];
			for (int i = 0; i < state.Length; i++)
				state[i] = SaveItem(list[i]);
			return state;
		}

		void IStateManager.LoadViewState(object state)
		{
			object[] items = state as object[];
			if (items == null)
				return;
			for (int i = 0; i < items.Length; i++)
				LoadItem(i, items[i]);
		}
	}
}
