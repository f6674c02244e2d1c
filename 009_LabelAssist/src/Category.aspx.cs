/*
 * Serves a page that lists product categories from DBCategory in an Infragistics grid, lets users
 * add, edit and delete rows in the browser, and writes those changes back on Save. Page_Load
 * checks the session, stores the site id in siteid and wires the client-side script handlers. Only
 * on the first request does it fill the label and department drop-downs and the grid, and apply
 * role permissions. LoadLabels and ListFields both take the LPS handler kept in
 * Session["LPSHandler"] and the site's ConfigInfo from Global.hascollection, logging in when
 * needed and logging out after use. cmdSave_Click dispatches each grid row on its KPIMode marker
 * and then rebinds the grid.
 */
namespace LabelAssist
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Infragistics.WebUI.UltraWebGrid;
	using System.Configuration;
	using System.Data.SqlClient;
	using System.Web.Security;
	using System.Security.Principal;
	//LPS Connection
	using LPSHandler;

	public class Category : System.Web.UI.Page
	{   
		protected System.Web.UI.WebControls.HyperLink Logout;
		protected System.Web.UI.WebControls.HyperLink Admin;
		protected System.Web.UI.WebControls.HyperLink Label;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.Button cmdAdd;
		protected System.Web.UI.WebControls.Button cmdSave;
		protected System.Web.UI.WebControls.Label Label5;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid grdProduct;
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
		protected System.Web.UI.WebControls.HyperLink HyperLink6;
		protected System.Web.UI.WebControls.HyperLink HyperLink2;
		protected System.Web.UI.WebControls.HyperLink HyperLink7;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.HyperLink InternalLabel;
		protected System.Web.UI.WebControls.Image AlreRiaLogo;
		/// <summary>
		/// Set from Session["siteID"] at the start of every Page_Load, which runs before postback
		/// click handlers, so ListFields can use it as the key into Global.hascollection.
		/// </summary>
		private String siteid=String.Empty;

		//Loads the Form
		private void Page_Load(object sender, System.EventArgs e)
		{
			////Validate Session
			if( Session["userName"] == null ) 
			{
				String sFlag = "0"; //To distguish from TimeOut
				Server.Transfer( "TimeOut.aspx?bFlag="+sFlag);
				return;
			}
			String logo=String.Empty;
			siteid = Session["siteID"].ToString();
			// Site id 'Kali' uses a fixed gif; every other site uses an image named after its site
			// id, e.g. a site 'X' gets ~/Images/X.jpg.
			if(siteid.Equals("Kali")) logo="ci_gradient.gif";
			else logo = Session["siteID"] + ".jpg";
			AlreRiaLogo.ImageUrl="~/Images/" + logo;
			lblStatus.Text = " ";
			// fn_ValidateScreen runs on every form submit and can cancel it by returning false;
			// the Save and Fields onclick handlers set glbCtrlClicked before the submit statement
			// runs.
			this.Page.RegisterOnSubmitStatement("OnSubmit", "return fn_ValidateScreen();");
			cmdAdd.Attributes.Add("onClick", "return fn_NewRow();");
			cmdEdit.Attributes.Add("onclick","return fn_Disabled( false );");
			cmdUpdate.Attributes.Add("onClick", "return fn_AddRow();");
			cmdFields.Attributes.Add("OnClick","glbCtrlClicked='Save'; ");
			cmdSave.Attributes.Add("OnClick","glbCtrlClicked='Save'; ");

			//enable value change event
			grdProduct.EnableViewState = true;

			if(!IsPostBack)
			{
				LoadLabels();
				LoadDepartment();
				LoadRecordSet();
				SecuritySettings();
			}
		}

		///<summary>
		/// Retrieve the Product list
		///</summary>  
		private void LoadRecordSet()
		{   
			DataSet ds = null;
			ds=DBCategory.DS_GetAllCategory();
			if(ds!=null) 
			{
				grdProduct.DataSource = ds;
				grdProduct.DataBind();
			}
		}
		///<summary>
		/// Retrieve the Customer/Department list
		///</summary>  
		private void LoadDepartment()
		{   
			string[] strList = DBDepartment.GetDepartment();        
			if(strList!=null)
				{
					ddListCustomers.DataSource = strList;
					ddListCustomers.DataBind();
				}
		}
		///<summary>
		///// Retrieve the list of label names
		///</summary>
		private void LoadLabels()
		{
			// CREATE //OBTAIN A SITE_SPECIFIC LPS INSTANCE
			LlmClientHandler LPSHandler=null;

			LPSHandler = (LlmClientHandler) Session["LPSHandler"];
			if(LPSHandler != null)
			{

				// Routes LPS error events to OnLPSEvent, which writes them to lblStatus.
				LPSHandler.RegisterLPSEventHandler(new LPSClient.LPSEventHandler(OnLPSEvent));
				if( !LPSHandler.LoggedIn)
				{
					ConfigInfo info = null;
					info = (ConfigInfo)Global.hascollection[siteid];
					// The site's LPS server address and port come from its ConfigInfo; the port is
					// stored as text and parsed here, so a non-numeric value throws.
					LPSHandler.LoginToLPS(info.LPSServerIP,int.Parse(info.LPSServerPort));
				}
				string[]  strLabels= LPSHandler.GetLabelList("");
				// Logs out as soon as the list is fetched; ListFields follows the same login,
				// call, logout pattern.
				LPSHandler.LogoutOfLPS();
				if(strLabels!=null && strLabels.Length>0)
				{
					ddListLabel.DataSource = strLabels;
					ddListLabel.DataBind();
					ddListLabel.SelectedIndex = 0;
		
				}
				else ddListLabel.DataSource = null;	
			}
		}
		private void OnLPSEvent(object sender, LPSEventArgs e)
		{
			// Overwrites the status text, e.g. 'ERROR !!! <type>:<message>'; Page_Load resets
			// lblStatus on every request, so the message lasts for one response.
			lblStatus.Text = "ERROR !!! " +e.Type.ToString() +":"+ e.StrMessage;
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdFields.Click += new System.EventHandler(this.cmdFields_Click);
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			this.Load += new EventHandler(this.Page_Load);
		}
		#endregion

		//Saves to the Database
		private void cmdSave_Click(object sender, EventArgs e)
		{
			String user = Convert.ToString( Session["Test"] );

			// Only rows with a KPIMode value are written; rows where it is null are left alone.
			foreach ( UltraGridRow row in grdProduct.Rows )
			{  
				if(row.Cells.FromKey("KPIMode").Value!=null) 
				{
					String ProductID = row.Cells.FromKey("ProductID").Value.ToString().Trim();
					String CustID = row.Cells.FromKey("CustID").Value.ToString().Trim();
					String KPIMode = row.Cells.FromKey("KPIMode").Value.ToString();
					String KPI = row.Cells.FromKey("KPIID").Value.ToString();
					switch(KPIMode)
					{
						case "A":
						case "U":
							{
								String Descr = row.Cells.FromKey("Description").Value.ToString();
								String Label = row.Cells.FromKey("Label").Value.ToString();
								bool addPrinter=true;
								// A KPIID of '0' sends the row to CreateNewCategory even when its
								// mode is 'U'; any other id goes to UpdateCategory.
								if(KPI.Equals("0"))
								{
									DBCategory.CreateNewCategory(ProductID, CustID, Descr, Label,addPrinter );
									LogManager.Log(MessageLogType.Category,"NewProduct:"+ProductID+":"+CustID+":"+Label.ToString(),"LOFT");
								}
								else
								{
									DBCategory.UpdateCategory(ProductID, CustID, Descr, Label,addPrinter );
									LogManager.Log(MessageLogType.Category,"UpdateProduct:"+ProductID+":"+CustID+":"+Label.ToString(),"LOFT");
								}
								break;
							}
						case "D":
							{
								// A 'D' row with KPIID '0' makes no call and no log entry; only
								// rows with a real id are deleted, by product and customer id.
								if(KPI!="0")
								{
									DBCategory.DeleteCategory(ProductID, CustID);
									LogManager.Log(MessageLogType.Category,"DeleteProduct:"+ProductID+":"+CustID,"LOFT");
								}
								break;
							}
					
					}
					
				}
				
			}
			LoadRecordSet();
		}

		//Checks the Role Permissions for the User.
		private void SecuritySettings()
		{
			// Permissions are cached in Session["Perm"]; GetPermissions is called only when that
			// entry is empty.
			Permission perm = (Permission) Session["Perm"];
			if( perm == null ) perm = GetPermissions();
			if( perm != null )
			{
				lblUser.Text = Session["siteID"] + " / " + perm.Username;

				if( !perm.IsAdmin )
				{
					//Hide the KPIID column in the Grid for Non-Admin
					grdProduct.DisplayLayout.Bands[0].Columns[0].Hidden = true;
					cmdFields.Visible=false;
				}
				else cmdFields.Visible=true;

				cmdSave.Enabled    = perm.UpdateProduct;
				cmdAdd.Enabled     = perm.UpdateProduct;
				cmdEdit.Enabled = perm.UpdateProduct;
			}
			// Each of these appSettings keys must exist, and the flags must read true or false in
			// any case, since Boolean.Parse otherwise throws.
			bool OtherLabel = Boolean.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("OtherLabel").Trim().ToUpper());
			InternalLabel.Visible=OtherLabel;

			OtherLabel = Boolean.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("Label").Trim().ToUpper());
			Label.Visible=OtherLabel;

			this.Admin.Text  = System.Configuration.ConfigurationSettings.AppSettings.Get("AdminMenu").Trim(); 
			Label.Text = System.Configuration.ConfigurationSettings.AppSettings.Get("LabelMenu").Trim();
			
		}
		//Returns the specified Permissions
		private Permission GetPermissions()
		{
			Permission userPerms = null;
			// Only a CustomPrincipal yields permissions; any other user gets null, leaving the
			// buttons as the markup set them.
			CustomPrincipal cp = User as CustomPrincipal;
			if( cp != null )
			{
				CustomIdentity ci = cp.Identity as CustomIdentity;
				// Permissions come from the first role only; further roles of the identity are not
				// consulted.
				userPerms = DBSecurity.GetRolePermission(ci.Roles[0]);

				//Add the current user values
				userPerms.Username = ci.FirstName + " " + ci.LastName;
				userPerms.UserID = ci.Name;

				Session.Add( "Perm", userPerms );
			}
			return userPerms;
		}

		//Toggles between Show/Clear Fields Button
		private void cmdFields_Click(object sender, System.EventArgs e)
		{
			// The button's own text, kept in view state, holds the toggle state: 'Get Fields'
			// lists the fields, any other text clears them.
			if(cmdFields.Text.Equals("Get Fields"))
			{
				ListFields();
				cmdFields.Text="Clear Fields";
              
			}
			else
			{
				cmdFields.Text="Get Fields";
				lblFields.Text="";
			}

		}
		///<summary>
		/// List fields from LPS
		///</summary>  
		private void ListFields()
		{
			// CREATE //OBTAIN A SITE_SPECIFIC LPS INSTANCE
			LlmClientHandler LPSHandler=null;
			LPSHandler = (LlmClientHandler) Session["LPSHandler"];
			ConfigInfo info = (ConfigInfo)Global.hascollection[siteid];
			if(LPSHandler == null)
				return;
			if( !LPSHandler.LoggedIn)
			{
				LPSHandler.LoginToLPS(info.LPSServerIP,int.Parse(info.LPSServerPort));
			}
			bool SetSuccessful = false;
          
			if(ddListLabel.SelectedItem != null)
				SetSuccessful=LPSHandler.SetLabel(info.LabelsPath + ddListLabel.SelectedItem.Text.Trim());
			LPSHandler.LabelDtd=info.LabelDtd;
			LPSHandler.StandardPrintJob=true;
			// Cleared first so a failed SetLabel shows no fields; on success each name is appended
			// with ' - ', e.g. fields A and B give 'A - B - '.
			lblFields.Text="";
			if(SetSuccessful)
			{
				string[] strFields = LPSHandler.GetFieldNames();
			    foreach (string fs in strFields)
				{
					lblFields.Text +=  fs + " - "; 
				}
			}
			LPSHandler.LogoutOfLPS();
		}

	}
}
