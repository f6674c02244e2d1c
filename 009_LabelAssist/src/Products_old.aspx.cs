/*
 * Shows all products in grdProduct and fills ddListLabel with the label names held by a label
 * server. Page_Load rebinds the product grid on every request, postbacks included, then calls
 * LoadLabels. LoadLabels takes a client handler stored in session, logs it in if needed with the
 * address and port from a shared configuration entry, fetches the label list and logs out again.
 * Errors raised by the handler reach OnLPSEvent, which shows them in lblStatus.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace LabelAssist
{
	/// <summary>
	/// Summary description for Products_old.
	/// </summary>
	public class Products_old : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			Page.RegisterOnSubmitStatement("OnSubmit", "return fn_ValidateScreen();");
			
			cmdAdd.Attributes.Add("onClick","return fn_AddRow();");
			cmdClear.Attributes.Add("onclick","return fn_ClearScr();");
			cmdSave.Attributes.Add("OnClick","glbCtrlClicked='Save'; ");

			DataSet dsProducts = null;
			dsProducts = DBProdcuts.DS_GetAllProdcuts();
			if (dsProducts != null)
			{
				grdProduct.DataSource=dsProducts;
				grdProduct.DataBind();
			}

			LoadLabels();
		}

		#region POP_REVIEW_Producs_SpecificConfig web template specific code
		#region Web Form Designer generated code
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
			this.regionProvider1.DefaultRegion = AlreRia.Portals.Framework.PortalRegion.AuxiliaryContent;
			this.regionProvider1.HostingPage = this;
			this.regionProvider1.RegionTemplatePath = "Templates/AdminMenuTemplate.ascx";
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void LoadLabels()
		{
			LPSHandler.LlmClientHandler objLPShandler = null;
			// With no handler in session, the method does nothing and the label list keeps
			// whatever state it already had.
			objLPShandler = (LPSHandler.LlmClientHandler) Session["LPSHandler"];			
			if (objLPShandler != null )
			{
				// get label list
				objLPShandler.RegisterLPSEventHandler( new LPSHandler.LPSClient.LPSEventHandler(OnLPSEvent));
				// Login uses the configuration stored under "Kali". The port text goes through
				// Int32.Parse, so a non-numeric value throws FormatException.
				if (!objLPShandler.LoggedIn)
				{
					ConfigInfo infoLPS = null;
					infoLPS = (ConfigInfo) Global.hascollection["Kali"];
					objLPShandler.LoginToLPS(infoLPS.LPSServerIP,Int32.Parse(infoLPS.LPSServerPort));
				}

				// Logout follows straight after the fetch, so the handler ends logged out whether
				// or not it was logged in on entry.
				string[] retArray = objLPShandler.GetLabelList("");
				objLPShandler.LogoutOfLPS();
				// A non-empty result is bound with the first label selected; otherwise only the
				// data source is cleared.
				if (retArray != null && retArray.Length > 0)
				{
					ddListLabel.DataSource=retArray;
					ddListLabel.DataBind();
					ddListLabel.SelectedIndex=0;
				}
				else
					ddListLabel.DataSource=null;
			}
		}
		#endregion

		private void OnLPSEvent( object sender, LPSHandler.LPSEventArgs e )
		{
			lblStatus.Text = "ERROR !!! " + e.Type + ":"+ e.StrMessage; 
		}

		protected System.Web.UI.WebControls.Label lblDescr;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label lblQuantity;
		protected System.Web.UI.WebControls.TextBox txProductID;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid grdProduct;
		protected System.Web.UI.WebControls.TextBox txCustID;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddListLabel;
		protected System.Web.UI.WebControls.TextBox txDescription;
		protected System.Web.UI.WebControls.Button cmdClear;
		protected System.Web.UI.WebControls.Button cmdAdd;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button cmdSave;
		protected System.Web.UI.WebControls.TextBox txLabel;
		protected System.Web.UI.WebControls.DropDownList ddListCustomers;
		protected System.Web.UI.WebControls.DropDownList ddListProducts;
		protected System.Web.UI.WebControls.Label lblStatus;

	}
}
