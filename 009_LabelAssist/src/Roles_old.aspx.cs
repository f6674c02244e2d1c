/*
 * Lists all security roles in grdLLMEntry and attaches client-side scripts to the add, clear and
 * save buttons. The grid is bound from DBSecurity.DS_GetAllRoles only on the first request, so
 * postbacks keep its state.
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
	/// Summary description for Roles.
	/// </summary>
	public class Roles_old : System.Web.UI.Page
	{
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid grdLLMEntry;
		protected System.Web.UI.WebControls.Label lblDescr;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Button cmdSave;
		protected System.Web.UI.WebControls.TextBox txRoleDescription;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			Page.RegisterOnSubmitStatement("OnSubmit", "return fn_ValidateScreen();");
			
			cmdAdd.Attributes.Add("onClick","return fn_AddRow();");
			cmdClear.Attributes.Add("onclick","return fn_ClearScr();");
			cmdSave.Attributes.Add("OnClick","glbCtrlClicked='Save'; ");

			if (!IsPostBack)
			{
				DataSet dsRoles = null;
				dsRoles = DBSecurity.DS_GetAllRoles();
				// A null data set leaves the grid unbound rather than throwing.
				if (dsRoles != null)
				{
					grdLLMEntry.DataSource=dsRoles;
					grdLLMEntry.DataBind();
				}
			}
	
		}

		#region POP_REVIEW_Producs_SpecificConfig web template specific code
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		protected AlreRia.Portals.Framework.RegionProvider regionProvider1;
		protected System.Web.UI.WebControls.Button cmdAdd;
		protected System.Web.UI.WebControls.Button cmdEdit;
		protected System.Web.UI.WebControls.ImageButton cmdClear;
		protected System.Web.UI.WebControls.CheckBox cbAddLabel;
		protected System.Web.UI.WebControls.CheckBox cbUpdateLabel;
		protected System.Web.UI.WebControls.CheckBox cbAddCustomer;
		protected System.Web.UI.WebControls.CheckBox cbUpdateCustomer;
		protected System.Web.UI.WebControls.CheckBox cbAddProduct;
		protected System.Web.UI.WebControls.CheckBox cbUpdateProduct;
		protected System.Web.UI.WebControls.CheckBox cbPrinting;
		protected System.Web.UI.WebControls.CheckBox cbLPSStatus;
		protected System.Web.UI.WebControls.TextBox txRoleName;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The region provider renders this page inside the admin menu template. The Load handler
		/// is attached here, so Page_Load runs only because OnInit calls this method.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.regionProvider1 = new AlreRia.Portals.Framework.RegionProvider(this.components);
			regionProvider1.HostingPage = this;
			regionProvider1.RegionTemplatePath = "Templates/AdminMenuTemplate.ascx";
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#endregion
	}
}
