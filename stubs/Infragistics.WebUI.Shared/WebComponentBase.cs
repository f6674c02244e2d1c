// Stand-in for the view-state component bases of the never-shipped Infragistics.WebUI.Shared
// assembly: WebComponentBase (an object whose settings live in a StateBag), SpecialBoxBase (a
// resettable, copyable, rollback-able part of a control) and the small grid parts built on them.
// Members that name types of the grid's own assembly are typed object here (e.g. `lo`).
using System;
using System.Collections;
using System.Web.UI;

namespace Infragistics.WebUI.Shared
{
	/// <summary>Commit/rollback of a pending edit.</summary>
	public interface ISupportRollback
	{
		void CreateBackup();
		void Commit();
		void Rollback();
	}

	/// <summary>An object whose settings are kept in its own view state bag.</summary>
	public class WebComponentBase : IStateManager
	{
		private StateBag viewState;
		private bool tracking;

		protected StateBag ViewState
		{
			get
			{
				if (viewState == null)
				{
					viewState = new StateBag(false);
					if (tracking)
						((IStateManager)viewState).TrackViewState();
				}
				return viewState;
			}
		}

		public bool IsTrackingViewState { get { return tracking; } }

		public virtual void TrackViewState()
		{
			tracking = true;
			if (viewState != null)
				((IStateManager)viewState).TrackViewState();
		}

		public virtual void LoadViewState(object savedState)
		{
			if (savedState != null)
				((IStateManager)ViewState).LoadViewState(savedState);
		}

		public virtual object SaveViewState()
		{
			return viewState == null ? null : ((IStateManager)viewState).SaveViewState();
		}

		/// <summary>True when any setting is stored.</summary>
		internal bool HasValues { get { return viewState != null && viewState.Count > 0; } }

		/// <summary>Replaces this object's settings with those of source (marked dirty when tracking).</summary>
		protected void CopyValuesFrom(WebComponentBase source)
		{
			if (source == this)
				return;
			ViewState.Clear();
			if (source == null || source.viewState == null)
				return;
			foreach (string key in source.viewState.Keys)
				ViewState[key] = source.viewState[key];
		}

		internal Hashtable SnapshotValues()
		{
			Hashtable h = new Hashtable();
			if (viewState != null)
				foreach (string key in viewState.Keys)
					h[key] = viewState[key];
			return h;
		}

		internal void RestoreValues(Hashtable h)
		{
			ViewState.Clear();
			foreach (DictionaryEntry e in h)
				ViewState[(string)e.Key] = e.Value;
		}
	}

	/// <summary>Base of the grid's boxes (group-by box, add-new box).</summary>
	public class SpecialBoxBase : WebComponentBase, ISupportRollback
	{
		private Hashtable backup;

		public SpecialBoxBase() { }

		public virtual bool HasChanges { get { return HasValues; } }

		public virtual void Reset() { ViewState.Clear(); }

		public virtual SpecialBoxBase CopyFrom(SpecialBoxBase source)
		{
			CopyValuesFrom(source);
			return this;
		}

		public virtual void CreateBackup() { backup = SnapshotValues(); }

		public virtual void Commit() { backup = null; }

		public virtual void Rollback()
		{
			if (backup != null)
				RestoreValues(backup);
			backup = null;
		}
	}

	/// <summary>The grid's add-new box.</summary>
	public class AddNewBox : SpecialBoxBase
	{
		/// <summary>The owning layout (a grid layout).</summary>
		public object lo;

		public bool Hidden
		{
			get { object o = ViewState["Hidden"]; return o != null && (bool)o; }
			set { ViewState["Hidden"] = value; }
		}
	}

	/// <summary>The grid's paging settings. Page indexes are 1-based.</summary>
	public class Pager : WebComponentBase
	{
		/// <summary>The owning layout (a grid layout).</summary>
		public object lo;

		public bool AllowPaging
		{
			get { object o = ViewState["AllowPaging"]; return o != null && (bool)o; }
			set { ViewState["AllowPaging"] = value; }
		}

		public bool AllowCustomPaging
		{
			get { object o = ViewState["AllowCustomPaging"]; return o != null && (bool)o; }
			set { ViewState["AllowCustomPaging"] = value; }
		}

		public int PageSize
		{
			get { object o = ViewState["PageSize"]; return o != null ? (int)o : 10; }
			set { ViewState["PageSize"] = value; }
		}

		public int CurrentPageIndex
		{
			get { object o = ViewState["CurrentPageIndex"]; return o != null ? (int)o : 1; }
			set { ViewState["CurrentPageIndex"] = value < 1 ? 1 : value; }
		}

		public void Reset() { ViewState.Clear(); }

		public void CopyFrom(Pager source) { CopyValuesFrom(source); }
	}

	/// <summary>The grid's activation (active cell/row) settings.</summary>
	public class ActivationObject : WebComponentBase
	{
		public void Reset() { ViewState.Clear(); }

		public void CopyFrom(ActivationObject source) { CopyValuesFrom(source); }
	}

	/// <summary>The grid's user-interface texts.</summary>
	public class Strings : WebComponentBase
	{
		/// <summary>The owning layout (a grid layout).</summary>
		public object lo;

		public void Reset() { ViewState.Clear(); }

		public void CopyFrom(Strings source) { CopyValuesFrom(source); }
	}
}
