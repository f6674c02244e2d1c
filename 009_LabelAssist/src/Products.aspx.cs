/*
 * Maintains the product list: an UltraWebGrid shows all products, client scripts add, edit or mark
 * rows, and Save writes each marked row through DBProdcuts. On the first request Page_Load fills
 * the label drop-down from the LPS server, the customer drop-down from DBCustomer and the grid,
 * then applies role permissions and menu settings from appSettings. The grid's KPIMode column
 * tells the server what to do with each row, and KPIID tells it whether the row already exists. A
 * Get Fields / Clear Fields toggle opens the label selected in the drop-down and lists its field
 * names.
 */
namespace LabelAssist
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Infragistics.WebUI.UltraWebGrid;
	using LPSHandler;
    using global::LabelAssist.UserControls;

	/// <summary>
	/// Summary description for Products.
	/// </summary>
	public class Products : System.Web.UI.Page
	{
		protected UltraWebGrid grdProduct;
		protected System.Web.UI.WebControls.HyperLink Logout;
		protected System.Web.UI.WebControls.HyperLink Admin;
		protected System.Web.UI.WebControls.HyperLink Label;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.Button cmdAdd;
		protected System.Web.UI.WebControls.Button cmdSave;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox txDescription;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddListLabel;
		protected System.Web.UI.WebControls.Label lblQuantity;
		protected System.Web.UI.WebControls.TextBox txProductID;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.DropDownList ddListCustomers;
		protected System.Web.UI.WebControls.Label lblDescr;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.WebControls.TextBox txCustID;
		protected System.Web.UI.WebControls.Button cmdEdit;
		protected System.Web.UI.WebControls.Label lblFields;
		protected System.Web.UI.WebControls.Button cmdFields;
		protected System.Web.UI.WebControls.Button cmdUpdate;
		protected System.Web.UI.WebControls.CheckBox cbInternalUse;
		protected System.Web.UI.WebControls.HyperLink InternalLabel;
		protected System.Web.UI.WebControls.Image AlreRiaLogo;
		protected global::LabelAssist.UserControls.AdminMenu AdminMenu1;
		protected System.Web.UI.WebControls.HyperLink Help;

        /// <summary>
        /// Site key from Session["siteID"], used to look up ConfigInfo in LoadLabels and
        /// ListFields.
        /// </summary>
        private string siteid = string.Empty;

		private void Page_Load(object sender, System.EventArgs e)
		{
            if ((string)(Session["userName"]) == null)
            {
                string sFlag = "0";
                Server.Transfer("TimeOut.aspx?bFlag=" + sFlag);

            }
            else
            {
                string backgroundimage = string.Empty;
                siteid = Session["siteID"].ToString();
                // The "Kali" site uses the shared gradient image; any other site uses an image
                // named after its id, e.g. site "West" shows ~/Images/West.jpg.
                if (siteid.Equals("Kali"))
                    backgroundimage = "ci_gradient.gif";
                else
                    backgroundimage = Session["siteID"] + ".jpg";

                AlreRiaLogo.ImageUrl = @"~/Images/" + backgroundimage;
                this.Page.RegisterOnSubmitStatement("OnSubmit", "return fn_ValidateScreen();");
                lblStatus.Text = " ";
                // Add, Edit and Update run only client script and have no server click handlers;
                // the script's return value decides whether a postback happens.
                cmdAdd.Attributes.Add("onClick", "return fn_NewRow();");
                cmdEdit.Attributes.Add("onclick", "return fn_Disabled( false );");
                cmdUpdate.Attributes.Add("onClick", "return fn_AddRow();");
                cmdFields.Attributes.Add("OnClick", "glbCtrlClicked='Save'; ");
                cmdSave.Attributes.Add("OnClick", "glbCtrlClicked='Save'; ");
                grdProduct.EnableViewState = true;

                // siteid is set above, so LoadLabels can find this site's settings.
                if (!IsPostBack)
                {
                    LoadLabels();
                    LoadCustomers();
                    LoadRecordSet();
                    SecuritySettings();
                }
            }
		}

		/// <summary>
		/// Rebinds the grid to every product; if the query returns null, the grid keeps its current
		/// rows.
		/// </summary>
		private void LoadRecordSet()
		{
			DataSet ds = null;
			ds = DBProdcuts.DS_GetAllProdcuts();
			if (ds!=null){
				grdProduct.DataSource = ds;
				grdProduct.DataBind();
			}
		}
		/// <summary>
		/// Binds the customer names to the drop-down; a null list leaves it unchanged.
		/// </summary>
		private void LoadCustomers(){
			string[] customerList = DBCustomer.GetCustomers();
			if (customerList!=null)
			{
				ddListCustomers.DataSource = customerList;
				ddListCustomers.DataBind();
			}
		}

		/// <summary>
		/// Logs in if needed, reads the label names, then logs out of the shared session handler
		/// again. Later pages check LoggedIn and log back in themselves.
		/// </summary>
		private void LoadLabels()
		{
			//Login to LPS Client
			LPSHandler.LlmClientHandler lc = null;
			lc = (LPSHandler.LlmClientHandler)Session["LPSHandler"];
			if (lc!=null)
			{
				lc.RegisterLPSEventHandler(new LPSClient.LPSEventHandler(OnLPSEvent));
				if (!lc.LoggedIn)
				{
					ConfigInfo cInfo = (ConfigInfo)Global.hascollection[siteid];
					lc.LoginToLPS(cInfo.LPSServerIP, int.Parse(cInfo.LPSServerPort));
				}
				string[] sLabelList = lc.GetLabelList("");
				
				lc.LogoutOfLPS();

				//Check not null and bind Labels display DropDownList
				if (sLabelList!=null && sLabelList.Length>0 )
				{
					ddListLabel.DataSource = sLabelList;
					ddListLabel.DataBind();
					ddListLabel.SelectedIndex = 0;
				}
				else
					ddListLabel.DataSource = null;
				
			}
			
		}
		/// <summary>
		/// Only shows the error in lblStatus; unlike the print pages, nothing is written to the
		/// event log.
		/// </summary>
		private void OnLPSEvent(object sender, LPSEventArgs e)
		{
			lblStatus.Text = "ERROR !!! " + e.Type + ":" + e.StrMessage;
		}
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdFields.Click += new System.EventHandler(this.cmdFields_Click);
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Acts only on rows whose KPIMode was set on the client: "A" and "U" create or update, "D"
		/// deletes, and rows with no mode or any other mode are skipped.
		/// </summary>
		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			foreach (UltraGridRow row in grdProduct.Rows)
			{
				if (row.Cells.FromKey("KPIMode").Value!=null)
				{
					#region Set Cell value in local variables
					// These cells must hold values in every marked row, because ToString on a null
					// cell value throws.
					string strProdID = ((object)row.Cells.FromKey("ProductID").Value).ToString().Trim();
					string strCustomerID = ((object)row.Cells.FromKey("CustID").Value).ToString().Trim();
					string strMode = ((object)row.Cells.FromKey("KPIMode").Value).ToString();
					string strKpiID = ((object)row.Cells.FromKey("KPIID").Value).ToString();
					#endregion

					#region Switch cases for Mode "Add, Update, Delete"
					switch( strMode )
					{
						case "A": 
						case "U": 
							#region Set Cell value in local variables
							string strDescr = ((object)row.Cells.FromKey("Description").Value).ToString();
							string strLabel = ((object)row.Cells.FromKey("Label").Value).ToString();
							#endregion

							#region Check for KPIID = 0 then Add ( New Row ) else Update 
							// KPIID "0" marks a row not yet in the database. The id, not the mode,
							// decides between create and update, so a "U" row with id "0" is still
							// created.
							if (strKpiID.Equals("0")) 
							{
								DBProdcuts.CreateNewProduct(strProdID, strCustomerID, strDescr, 
									strLabel, false);
								LogManager.Log(MessageLogType.Product, "NewProduct:" + strProdID + ":" + strCustomerID + ":" + strLabel, "LOFT"); 
							} 
							else 
							{
								DBProdcuts.UpdateCustomer(strProdID, strCustomerID, strDescr, 
									strLabel, false);
								LogManager.Log(MessageLogType.Product, "UpdateProduct:" + strProdID + ":" + strCustomerID + ":" + strLabel, "LOFT"); 
							}
							#endregion
							break;
						case "D": 
							#region Delete the Product if it is not a new row
							// A new row marked for deletion was never saved, so it is just
							// dropped.
							if (strKpiID !="0")
							{
								DBProdcuts.DeleteCustomer(strProdID, strCustomerID);
								LogManager.Log(MessageLogType.Product, "DeleteProduct:" + strProdID + ":" + strCustomerID, "LOFT"); 
							} 
							#endregion
							break;
					}
					#endregion
				}
			}
			// Reloading from the database clears the client-side modes and shows the saved state.
			LoadRecordSet();


		}

		/// <summary>
		/// Shows site and user, hides the grid's first column and the Fields button for non-admins,
		/// and enables Save, Add and Edit by UpdateProduct. The appSettings part runs even with no
		/// Permission: bool.Parse accepts "TRUE" or "FALSE", and a missing key throws on Trim.
		/// </summary>
		private void SecuritySettings()
		{
			Permission permission  = (Permission)Session["Perm"];

			if (permission==null)
				permission = GetPermissions();

			if (permission!=null)
			{
				lblUser.Text = Session["siteID"]+ " / " + permission.Username;
				if(!permission.IsAdmin)
				{
					grdProduct.DisplayLayout.Bands[0].Columns[0].Hidden = true;
					cmdFields.Visible = false;
				}
				else
					cmdFields.Visible = true;
				
				//Operator Roles have Update Product Permission controlled by products control
				//This applies to LABASSIST_USER
				cmdSave.Enabled = permission.UpdateProduct;
				cmdAdd.Enabled = permission.UpdateProduct;
				cmdEdit.Enabled = permission.UpdateProduct;
				
				
				
			}

			/*AdminMenu Links Label and Admin Menu from Config File*/
			bool bMenu = bool.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("OtherLabel").Trim().ToUpper());
			InternalLabel.Visible = bMenu;
            
			bMenu = bool.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("Label").Trim().ToUpper());
			Label.Visible = bMenu;

			Admin.Text = System.Configuration.ConfigurationSettings.AppSettings.Get("AdminMenu").Trim();
			Label.Text = System.Configuration.ConfigurationSettings.AppSettings.Get("LabelMenu").Trim();

			// The admin menu control receives the Permission even when it is null.
			AdminMenu1.PermissionSettings = permission;
		
		}
		/// <summary>
		/// Builds the Permission from the identity's first role, adds full name and user id, and
		/// caches it in session under "Perm". Returns null when User is not a CustomPrincipal.
		/// </summary>
		private Permission GetPermissions()
		{
			Permission p = null;
			//Get user roles
			CustomPrincipal principal = User as CustomPrincipal;
			if (principal != null) 
			{
				CustomIdentity identity = principal.Identity as CustomIdentity;

				//Get the permission set of the user role
				p = DBSecurity.GetRolePermission(identity.Roles[0]);
				p.Username = identity.FirstName + " " + identity.LastName;
				p.UserID = identity.Name;
				Session.Add("Perm",p);
			}
			return p;
		}



		/// <summary>
		/// Toggles on the button caption, which view state keeps: "Get Fields" lists the fields and
		/// switches the caption, and any other caption clears the list and switches back.
		/// </summary>
		private void cmdFields_Click(object sender, System.EventArgs e)
		{
			if (cmdFields.Text.Equals("Get Fields"))
			{
				ListFields();
				cmdFields.Text = "Clear Fields";
			}
			else
			{
				cmdFields.Text = "Get Fields";
				lblFields.Text = "";
			}
		}

		/// <summary>
		/// Opens the label selected in the drop-down, not the configured one, and lists its fields
		/// with " - " after each, e.g. fields lot and ndc give "lot - ndc - ". If nothing is
		/// selected or the label fails to open, lblFields stays empty. It logs out afterwards, as
		/// LoadLabels does.
		/// </summary>
		private void ListFields()
		{
			//Login to LPS Client
			LPSHandler.LlmClientHandler lc = null;
			lc = (LPSHandler.LlmClientHandler)Session["LPSHandler"];
			ConfigInfo cInfo = (ConfigInfo)Global.hascollection[siteid];
			if (lc == null)
				return;
			
			if (!lc.LoggedIn)
				lc.LoginToLPS(cInfo.LPSServerIP, int.Parse(cInfo.LPSServerPort));

			//Open the Label
			bool bRes = false;
			if (ddListLabel.SelectedItem != null)
				bRes = lc.SetLabel(cInfo.LabelsPath + ddListLabel.SelectedItem.Text.Trim());

			//Set other Parameters from the Config info
			lc.LabelDtd = cInfo.LabelDtd;
			lc.StandardPrintJob = true;

			lblFields.Text = "";
			if (bRes)
			{
				//Get the Label FiledNames
				string[] sLabelFieldList = lc.GetFieldNames();
				foreach( string strData in sLabelFieldList )
				{
					lblFields.Text =  lblFields.Text + strData +  " - ";
				}
				
			}
			lc.LogoutOfLPS();
		}
	}
}
