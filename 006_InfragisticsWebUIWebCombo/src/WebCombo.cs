// The combo's client script, served through WebResource.axd.
[assembly: System.Web.UI.WebResource("ig_webcombo3_1.js", "text/javascript")]

namespace Infragistics.WebUI.WebCombo
{
	using System;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using Infragistics.WebUI.UltraWebGrid;

	/// <summary>
	/// A text box with a drop-down grid of rows to pick one from. The grid is the combo's child
	/// control and is rendered inside the drop-down. The client script posts a pick back in the
	/// combo's hidden field (named after its ClientID) as "rowIndex|displayText".
	/// </summary>
	[DefaultEvent("SelectedRowChanged")]
	[ToolboxData("<{0}:WebCombo runat=server></{0}:WebCombo>")]
	public class WebCombo : WebControl, IPostBackDataHandler, INamingContainer
	{
		internal RenderProps rp = new RenderProps();

		/// <summary>Text the client shows while nothing is picked.</summary>
		internal string prompt = string.Empty;

		private DropDownLayout dropDownLayout;

		public WebCombo()
		{
			rp.combo = this;
			rp.grid = new Infragistics.WebUI.UltraWebGrid.UltraWebGrid();
			rp.grid.ID = "Grid";
		}

		#region Properties

		/// <summary>The rows of the drop-down: any source the grid binds to.</summary>
		[Bindable(true), DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DataSource
		{
			get { return rp.grid.DataSource; }
			set { rp.grid.DataSource = value; }
		}

		/// <summary>Column whose text is shown in the box for the picked row.</summary>
		[DefaultValue(null)]
		public string DataTextField
		{
			get { return rp.DataTextField; }
			set { rp.DataTextField = value; }
		}

		/// <summary>Column whose value is the combo's DataValue.</summary>
		[DefaultValue(null)]
		public string DataValueField
		{
			get { return rp.DataValueField; }
			set { rp.DataValueField = value; }
		}

		/// <summary>Index of the picked row, -1 for none.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get { return rp.SelectedIndex; }
			set { rp.SelectedIndex = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraGridRow SelectedRow
		{
			get { return rp.SelectedRow; }
			set { rp.SelectedRow = value; }
		}

		/// <summary>The picked row's cell under DataTextField, or its first cell without one.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraGridCell SelectedCell
		{
			get
			{
				UltraGridRow row = SelectedRow;
				if (row == null)
					return null;
				if (DataTextField != null && DataTextField.Length > 0)
					return row.Cells.FromKey(DataTextField);
				return row.Cells.Count > 0 ? row.Cells[0] : null;
			}
		}

		/// <summary>The picked row's value under DataValueField; setting it picks the first row holding it.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DataValue
		{
			get { return rp.DataValue; }
			set { rp.DataValue = value; }
		}

		/// <summary>The text in the box: as posted or set, else the picked cell's text.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string DisplayValue
		{
			get
			{
				if (rp.DisplayValue != null)
					return rp.DisplayValue;
				UltraGridCell cell = SelectedCell;
				return cell == null ? null : cell.GetText();
			}
			set { rp.DisplayValue = value; }
		}

		/// <summary>The drop-down grid's settings.</summary>
		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DropDownLayout DropDownLayout
		{
			get
			{
				if (dropDownLayout == null)
					dropDownLayout = new DropDownLayout(rp);
				return dropDownLayout;
			}
		}

		#endregion

		#region Events

		/// <summary>Raised on the post-back after the user picked another row.</summary>
		public event SelectedRowChangedEventHandler SelectedRowChanged;

		protected virtual void OnSelectedRowChanged(SelectedRowChangedEventArgs e)
		{
			if (SelectedRowChanged != null)
				SelectedRowChanged(this, e);
		}

		#endregion

		#region Child grid, data binding, view state

		protected override void CreateChildControls()
		{
			Controls.Clear();
			Controls.Add(rp.grid);
		}

		public override void DataBind()
		{
			EnsureChildControls();
			base.DataBind();
		}

		protected override void TrackViewState()
		{
			base.TrackViewState();
			((IStateManager)rp).TrackViewState();
		}

		protected override object SaveViewState()
		{
			object own = base.SaveViewState();
			object props = ((IStateManager)rp).SaveViewState();
			return (own == null && props == null) ? null : new Pair(own, props);
		}

		protected override void LoadViewState(object savedState)
		{
			Pair state = savedState as Pair;
			if (state == null)
				return;
			base.LoadViewState(state.First);
			if (state.Second != null)
				((IStateManager)rp).LoadViewState(state.Second);
		}

		#endregion

		#region Rendering

		private void SetNames()
		{
			rp.Name = ClientID;
			rp.UniqueID = UniqueID;
			rp.SelectedRowChangedEvent = SelectedRowChanged != null;
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			EnsureChildControls();
			if (Page != null)
			{
				// The hidden field is named after the ClientID, so the page is asked to call
				// LoadPostData on every post-back.
				Page.RegisterRequiresPostBack(this);
				SetNames();
				// Unless the page names another script, the one embedded here is sent.
				if (rp.JavaScriptFileName == RenderProps.javaScriptFileNameDefault)
					rp.JavaScriptFileName = Page.ClientScript.GetWebResourceUrl(typeof(WebCombo), "ig_webcombo3_1.js");
				Page.ClientScript.RegisterClientScriptBlock(typeof(WebCombo), "igcmbo", new RenderDHTMLCombo(rp).RenderGeneralJavaScript(), false);
			}
		}

		protected override void Render(HtmlTextWriter output)
		{
			EnsureChildControls();
			SetNames();
			RenderDHTMLCombo renderer = new RenderDHTMLCombo(rp);
			output.Write(renderer.RenderSpecificJavaScript());
			renderer.Render(output);
		}

		#endregion

		#region IPostBackDataHandler

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			string posted = postCollection[ClientID];
			if (posted == null || posted.Length == 0)
				return false;

			int bar = posted.IndexOf('|');
			int index = int.Parse(bar < 0 ? posted : posted.Substring(0, bar), System.Globalization.CultureInfo.InvariantCulture);
			if (index == rp.SelectedIndex)
				return false;

			rp.SelectedIndex = index;
			rp.DisplayValue = bar < 0 ? null : posted.Substring(bar + 1);
			return true;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
			OnSelectedRowChanged(new SelectedRowChangedEventArgs(SelectedRow, SelectedCell));
		}

		#endregion
	}
}
