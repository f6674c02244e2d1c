namespace Infragistics.WebUI.UltraWebGrid
{
	using System;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using Infragistics.WebUI.Shared;

	/// <summary>
	/// The style of a part of the grid (cells, headers, rows, ...): a table cell style with
	/// padding and per-side borders, and a backup that can be committed or rolled back.
	/// </summary>
	public class GridItemStyle : TableItemStyle, ISupportRollback
	{
		private Infragistics.WebUI.Shared.Padding padding;
		private BorderDetails borderDetails;
		private GridItemStyle backup;

		public GridItemStyle() { }

		public GridItemStyle(bool bTrackViewState)
		{
			if (bTrackViewState)
				((IStateManager)this).TrackViewState();
		}

		public Infragistics.WebUI.Shared.Padding Padding
		{
			get
			{
				if (padding == null)
					padding = new Infragistics.WebUI.Shared.Padding();
				return padding;
			}
		}

		public BorderDetails BorderDetails
		{
			get
			{
				if (borderDetails == null)
					borderDetails = new BorderDetails();
				return borderDetails;
			}
		}

		/// <summary>True when no property of the style is set.</summary>
		public new bool IsEmpty()
		{
			return base.IsEmpty && (padding == null || padding.IsEmpty());
		}

		public override void Reset()
		{
			base.Reset();
			padding = null;
			borderDetails = null;
		}

		/// <summary>
		/// Takes from the source only the CSS properties named in the list (separated by ';'),
		/// and only those not set here.
		/// </summary>
		public void MergeWith(GridItemStyle source, string cssProperties)
		{
			if (source == null)
				return;
			string list = ";" + cssProperties + ";";
			if (list.IndexOf(";background;") >= 0 && BackColor.IsEmpty)
				BackColor = source.BackColor;
			if (list.IndexOf(";color;") >= 0 && ForeColor.IsEmpty)
				ForeColor = source.ForeColor;
			if (list.IndexOf(";border-color;") >= 0 && BorderColor.IsEmpty)
				BorderColor = source.BorderColor;
			if (list.IndexOf(";border-style;") >= 0 && BorderStyle == BorderStyle.NotSet)
				BorderStyle = source.BorderStyle;
			if (list.IndexOf(";border-width;") >= 0 && BorderWidth.IsEmpty)
				BorderWidth = source.BorderWidth;
			if (list.IndexOf(";font;") >= 0)
				Font.MergeWith(source.Font);
			if (list.IndexOf(";height;") >= 0 && Height.IsEmpty)
				Height = source.Height;
			if (list.IndexOf(";text-align;") >= 0 && HorizontalAlign == HorizontalAlign.NotSet)
				HorizontalAlign = source.HorizontalAlign;
			if (list.IndexOf(";vertical-align;") >= 0 && VerticalAlign == VerticalAlign.NotSet)
				VerticalAlign = source.VerticalAlign;
		}

		#region ISupportRollback

		/// <summary>True when the style differs from the copy made by CreateBackup.</summary>
		public bool HasChanges
		{
			get
			{
				if (backup == null)
					return !IsEmpty();
				foreach (string key in ViewState.Keys)
					if (!object.Equals(ViewState[key], backup.ViewState[key]))
						return true;
				return ViewState.Count != backup.ViewState.Count;
			}
		}

		public void CreateBackup()
		{
			backup = new GridItemStyle();
			backup.CopyFrom(this);
		}

		public void Commit()
		{
			backup = null;
		}

		public void Rollback()
		{
			if (backup == null)
				return;
			base.Reset();
			CopyFrom(backup);
			backup = null;
		}

		#endregion
	}
}
