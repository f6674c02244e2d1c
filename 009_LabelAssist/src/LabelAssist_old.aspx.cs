/*
 * Lets the user pick a customer and a product and lists the matching labels in grdLLMEntry. On the
 * first request, LoadDataSet fills the two drop-down lists from the customer and product data
 * sets. On the search postback, cmdSearch_Click passes both selected values to
 * DBLabel.DS_GetLabels and binds the result to the grid. Page_Load also registers the client-side
 * submit check and the button scripts on every request.
 */
using System;
using System.Data;
using AlreRia.Portals;
using AlreRia.Portals.Framework;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
namespace LabelAssist
{
	/// <summary>
	/// Summary description for LabelAssist.
	/// </summary>
	public class LabelAssist_old : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.TextBox txtQuantity;
		protected System.Web.UI.WebControls.Label lblQuantity;
		protected System.Web.UI.WebControls.TextBox txtNDC;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.Label lblDescr;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			Page.RegisterOnSubmitStatement("OnSubmit", "return fn_ValidateScreen();");
			
			cmdAdd.Attributes.Add("onClick","return fn_AddRow();");
			cmdClear.Attributes.Add("onclick","return fn_ClearScr();");
			cmdSearch.Attributes.Add("OnClick","glbCtrlClicked='Save'; ");
			cmdSave.Attributes.Add("OnClick","glbCtrlClicked='Save'; ");

			// The lists are filled only once, so the selected customer and product survive the
			// postback that runs the search.
			if (!IsPostBack)
				LoadDataSet();

		}

		#region POP_REVIEW_goto_CaseAssignedStatus web template specific code
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the region provider and the Load handler
		/// are attached before the page raises its Init and Load events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		protected AlreRia.Portals.Framework.RegionProvider regionProvider1;
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.regionProvider1 = new AlreRia.Portals.Framework.RegionProvider(this.components);
			this.cmdSearch.Click += new System.EventHandler(this.cmdSearch_Click);
			this.regionProvider1.DefaultRegion = AlreRia.Portals.Framework.PortalRegion.AuxiliaryContent;
			this.regionProvider1.HostingPage = this;
			this.regionProvider1.RegionTemplatePath = "Templates/LabelMenuTemplate.ascx";
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void LoadDataSet()
		{
			DataSet dsResultSet = null;
			DataView dvLabels = null;

			dsResultSet = DBCustomer.DS_GetAllCustomer();
			// Each list is bound from the first table of its data set, with the same column as
			// both text and value, so the value passed to the search is the raw ID. A null data
			// set leaves that list unbound.
			if (dsResultSet != null)
			{
				dvLabels = new DataView(dsResultSet.Tables[0]);
				ddCustID.DataSource = dvLabels;
				ddCustID.DataTextField = "CustID";
				ddCustID.DataValueField = "CustID";
				ddCustID.DataBind();
			}

			dsResultSet = DBProdcuts.DS_GetAllProdcuts();
			if (dsResultSet != null)
			{
				dvLabels = new DataView(dsResultSet.Tables[0]);
				ddProductID.DataSource = dvLabels;
				ddProductID.DataTextField = "ProductID";
				ddProductID.DataValueField = "ProductID";
				ddProductID.DataBind();
			}
		}

		#endregion

		private void cmdSearch_Click(object sender, System.EventArgs e)
		{
			DataSet dsResultSet = null;
			// The grid shows exactly what DS_GetLabels returns for the two selected IDs.
			dsResultSet = DBLabel.DS_GetLabels(ddCustID.SelectedValue,ddProductID.SelectedValue);
			grdLLMEntry.DataSource = dsResultSet;
			grdLLMEntry.DataBind();
		}

		protected System.Web.UI.WebControls.Button Button1; 
		protected System.Web.UI.WebControls.Button cmdAdd;
		protected System.Web.UI.WebControls.Button cmdClear;
		protected System.Web.UI.WebControls.Button cmdPrint;
		protected System.Web.UI.WebControls.DropDownList ddCustID;
		protected System.Web.UI.WebControls.DropDownList ddProductID;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid grdLLMEntry;
		protected System.Web.UI.WebControls.Button cmdSearch;
		protected System.Web.UI.WebControls.TextBox txtMisc;
		protected System.Web.UI.WebControls.Button cmdSave;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;

	}
}
