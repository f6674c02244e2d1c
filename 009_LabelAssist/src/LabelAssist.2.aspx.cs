namespace LabelAssist
{
	/*
	 * Date		:16-July-2005
	 * Task		:Maintain the label for the companies. This page can add/update products available as labels, Save and Print options are also done in this page
	 */

	using System;
	using System.Data;
	using System.Drawing;
	using System.Configuration;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	
	using Infragistics.WebUI.UltraWebGrid;

	using LPSHandler;

	/// <summary>
	/// Summary description for LabelAssist.
	/// </summary>
	public class LabelAssist: System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink Logout;
		protected System.Web.UI.WebControls.HyperLink Admin;
		protected System.Web.UI.WebControls.HyperLink Label;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddCustID;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtMisc;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox txtQuantity;
		protected System.Web.UI.WebControls.Label lblQuantity;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.Label lblDescr;
		protected System.Web.UI.WebControls.Button cmdPrint;
		protected System.Web.UI.WebControls.Button cmdAdd;
		protected System.Web.UI.WebControls.Button cmdSave;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid grdLLMEntry;
		protected System.Web.UI.WebControls.Button cmdEdit;
		protected System.Web.UI.WebControls.DropDownList ddProductID;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Button cmdUpdate;
		protected System.Web.UI.WebControls.TextBox txtNDC;
		protected System.Web.UI.WebControls.HyperLink InternalLabel;
		protected System.Web.UI.WebControls.Image AlreRiaLogo;
		protected global::LabelAssist.UserControls.LabelMenu LabelMenu1;
		protected System.Web.UI.WebControls.HyperLink Help;
		private string siteid = string.Empty;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if( (string)Session["userName"] == null )
			{
				string bFlag = "0";
				// Server.Transfer ends the current request, so nothing below runs for a session
				// without a user name.
				Server.Transfer("TimeOut.aspx?bFlag=" + bFlag );						
			}
			else
			{
				string logo = string.Empty ;

				siteid= Session["siteID"].ToString();
				if(siteid.Equals("Kali")) logo = "ci_gradient.gif";
				else logo = Session["siteID"] + ".jpg";

				AlreRiaLogo.ImageUrl = "~/Images/" + logo ;
		
				// The form posts back only when fn_ValidateScreen returns true.
				Page.RegisterOnSubmitStatement( "OnSubmit", "return fn_ValidateScreen();" );
						
				cmdAdd.Attributes.Add ( "onClick" , "return fn_NewRow();" );
				cmdEdit.Attributes.Add( "onclick", "return fn_Disabled( false );" );
				cmdUpdate.Attributes.Add("onClick",  "return fn_AddRow();"  );
				// No return value here, so the click always submits; the variable only tells the
				// client validator which button fired.
				cmdSave.Attributes.Add("OnClick", "glbCtrlClicked='Save'; " );
				cmdPrint.Attributes.Add("OnClick", "return print();" );

				//Loads all the Labels
				if (!IsPostBack)
				{
					// LoadDataSet must run before LoadLabel, which reads the selected customer
					// from ddCustID.
					LoadDataSet(); 
					SecuritySettings();
					LoadLabel();
				}
			}
		}

		//Function for loading customers
		private void LoadDataSet()
		{
			//gets the customers
			string[] customerList = DBCustomer.GetCustomers();

			//if all the customers are loaded into the string array
			if(customerList != null)
			{
				ddCustID.DataSource = customerList;
				ddCustID.DataBind();
				// If GetCustomers returns null the list stays empty, SelectedValue is an empty
				// string, and LoadLabel queries with it.
				ddCustID.SelectedIndex = 0;
			}
		}

		//loads all the labels for a selected customer
		private void LoadLabel()
		{
			
			DataSet dsLabels = null;
			
			//gets all the lables for this customer
			dsLabels = DBLabel.DS_GetLabels( ddCustID.SelectedValue.Trim() );

			//fill the grid with dataset
			grdLLMEntry.DataSource = dsLabels;
			grdLLMEntry.DataBind();

			//gets all the products from the database
			ddProductID.DataSource = DBProdcuts.GetProductsForCust( ddCustID.SelectedValue.Trim(), false );
			ddProductID.DataBind();

		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Handlers are attached before base.OnInit so Page_Load is wired before Load is
			// raised.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddCustID.SelectedIndexChanged += new System.EventHandler(this.ddCustID_SelectedIndexChanged);
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			//traverse thru the grid and pikup other fileds.
			foreach(UltraGridRow row in grdLLMEntry.Rows)
			{
				//KPIMode is used to perform Query dynamically 
				// but a hidden column will always have a value
				//so need to perform check on KPIMode for validation.
				if(row.Cells.FromKey("KPIMode").Value != null)
				{
					string custonerID	= ddCustID.SelectedValue.Trim();
					string productID = row.Cells.FromKey("ProductID").Value.ToString().Trim();
					string descr = row.Cells.FromKey("Description").Value.ToString().Trim();
					string ndc = row.Cells.FromKey("NDC").Value.ToString();
					string quantity = row.Cells.FromKey("Quantity").Value.ToString();
					string misc = row.Cells.FromKey("Misc").Value.ToString().Trim();
					string kpiMode = row.Cells.FromKey("KPIMode").Value.ToString();
					string kpiID = row.Cells.FromKey("KPIID").Value.ToString();
					switch(kpiMode)
					{
						case "A":
						case "U":
							// A KPIID of "0" marks a row added in the browser that has no stored
							// label yet, so both "A" and "U" create it; any other value must parse
							// as an integer or Int32.Parse throws.
							if(kpiID.Equals("0"))
							{
								DBLabel.CreateNewLabel(custonerID, productID, descr, ndc, quantity, misc);
								LogManager.Log(MessageLogType.LabelUpdate , "NewLabel:"  
													+ custonerID + ":" + productID + ":" + descr , "LOFT");
							}
							else
							{							
								DBLabel.UpdateLabel( custonerID, productID, descr, ndc, quantity, misc, Int32.Parse( kpiID ) );
								LogManager.Log(MessageLogType.LabelUpdate , "UpdateLabel:"  
									+ custonerID + ":" + productID + ":" + descr , "LOFT");
							}
							break;
						case "D":
							// A "D" row with KPIID "0" never reached the database, so there is
							// nothing to delete.
							if(!kpiID.Equals("0"))
							{
								DBLabel.DeleteLabel( productID, custonerID, Int32.Parse( kpiID ) );
								LogManager.Log( MessageLogType.LabelUpdate, "UpdateDelete:" + custonerID + ":" + productID , "LOFT");
							}
							break;
						default:
							break;
					}
				}
				
			}

			//Load the Label for customer
			LoadLabel();											

		}

		private void SecuritySettings()
		{
			// Permissions are cached in the session; only the first request per session reaches
			// GetPermissions.
			Permission permsettings = (Permission)Session["Perm"];
			if(permsettings == null)
				permsettings = this.GetPermissions();

			if(permsettings != null)
			{
				lblUser.Text = Session["siteID"] + " / "  +  permsettings.Username;

				// Non-admins lose the first column of the first band.
				if(!permsettings.IsAdmin)
					grdLLMEntry.DisplayLayout.Bands[0].Columns[0].Hidden = true;
				
				cmdAdd.Enabled   = permsettings.AddLabel;
				cmdPrint.Enabled = permsettings.Printing;
				cmdSave.Enabled  = permsettings.AddLabel;
				cmdEdit.Enabled  = permsettings.UpdateLabel;
			}

			//Set the hyperlink to view
			bool bSetting = Boolean.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("OtherLabel").Trim().ToUpper() );			
			// Both settings parsed above must exist and read true or false in any case, or Trim or
			// Boolean.Parse throws.
			InternalLabel.Visible = bSetting;

			//Set the hyperlink to view
			bSetting = Boolean.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("Label").Trim().ToUpper() );			
			Label.Visible = bSetting;

			Admin.Text		= System.Configuration.ConfigurationSettings.AppSettings.Get("AdminMenu").Trim();
			Label.Text		= System.Configuration.ConfigurationSettings.AppSettings.Get("LabelMenu").Trim();

			//Stores the Permissions details to Session variable
			LabelMenu1.PermissionSettings = permsettings;

			// A null permission leaves the buttons and the Admin link in their markup state.
			if(permsettings != null)
				this.MasterMenuSettings(permsettings);


		}

		private void MasterMenuSettings(Permission perm)
		{
			// Admin stays enabled if the user holds any one of these four rights.
			if( (!perm.AddProduct) && (!perm.LPSStatus) && (!perm.UpdateCustomer) && (!perm.UpdateProduct) )
				Admin.Enabled = false;
			else
				Admin.Enabled = true;
		}

		private Permission GetPermissions()
		{
			Permission perm = null;
			CustomPrincipal objAdmin = User as CustomPrincipal;
			if(objAdmin != null)
			{
				CustomIdentity ObjCustIdentity = objAdmin.Identity as CustomIdentity;
				// Only the first role decides the permissions; a user who is not a CustomPrincipal
				// gets null.
				perm		 =  DBSecurity.GetRolePermission( (string)ObjCustIdentity.Roles[0] );
				perm.Username =  ObjCustIdentity.FirstName + " " + ObjCustIdentity.LastName; 
				perm.UserID   = ObjCustIdentity.Name;
				Session.Add("Perm", perm);

			}
			return perm;
		}

		private void ddCustID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The product list is rebound too, since it depends on the customer.
			LoadLabel();	
		}
	}
}
