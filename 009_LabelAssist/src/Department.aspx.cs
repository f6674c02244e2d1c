/*
 * Serves a page that lists departments from DBDepartment in an Infragistics grid and saves rows
 * added, edited or deleted in the browser. Page_Load checks the session, sets the site logo from
 * siteid and wires the client-side script handlers, then on the first request only binds the grid
 * and applies role permissions cached in Session["Perm"]. cmdSave_Click dispatches each grid row
 * on its KPIMode marker and KPIID, then rebinds the grid from the database.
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
	public class Department : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink Logout;
		protected System.Web.UI.WebControls.HyperLink Admin;
		protected System.Web.UI.WebControls.HyperLink Label;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.Button cmdAdd;
		protected System.Web.UI.WebControls.Button cmdSave;
		protected System.Web.UI.WebControls.Label Label5;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid grdCustomer;
		protected System.Web.UI.WebControls.TextBox txName;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.TextBox txCustomerID;
		protected System.Web.UI.WebControls.Label lblDescr;
		protected System.Web.UI.WebControls.Button cmdEdit;
		protected System.Web.UI.WebControls.Button cmdUpdate;
		protected System.Web.UI.WebControls.HyperLink HyperLink6;
		protected System.Web.UI.WebControls.HyperLink HyperLink7;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.HyperLink InternalLabel;
		protected System.Web.UI.WebControls.Image AlreRiaLogo;
		/// <summary>
		/// Set from Session["siteID"] on every request; here it only chooses the logo image.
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
			// Site id 'Kali' uses a fixed gif; any other site shows ~/Images/<siteID>.jpg.
			if(siteid.Equals("Kali")) logo="ci_gradient.gif";
			else logo = Session["siteID"] + ".jpg";
			AlreRiaLogo.ImageUrl="~/Images/" + logo;
			// The submit statement runs fn_ValidateScreen on every submit; cmdSave's onclick sets
			// glbCtrlClicked to 'Save' just before it.
			this.Page.RegisterOnSubmitStatement("OnSubmit", "return fn_ValidateScreen();");
			cmdAdd.Attributes.Add("onClick", "return fn_NewRow();");
			cmdEdit.Attributes.Add("onclick","return fn_Disabled( false );");
			cmdUpdate.Attributes.Add("onClick", "return fn_AddRow();");
			cmdSave.Attributes.Add("OnClick","glbCtrlClicked='Save'; ");

			// The grid is bound only here, so postbacks, including Save, work from the rows kept
			// in view state.
			if(!IsPostBack)
			{
				LoadRecordSet();
				SecuritySettings();
			}
		}

		///<summary>
		/// Retrieve the Customer list
		///</summary>  
		private void LoadRecordSet()
		{   
			DataSet ds = null;
			ds=DBDepartment.DS_GetAllDepartment();
			if(ds!=null) 
			{
				grdCustomer.DataSource = ds;
				grdCustomer.DataBind();
			}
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
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			this.Load += new EventHandler(this.Page_Load);
		}
		#endregion

		//Saves to the Database
		private void cmdSave_Click(object sender, EventArgs e)
		{
			String user = Convert.ToString( Session["Test"] );

			foreach ( UltraGridRow row in grdCustomer.Rows )
			{  
				if( row.Cells.FromKey("KPIMode").Value!=null ) 
				{
					// ProductID holds the 'Customer ID' cell and CustID the 'Name' cell; unlike on
					// the category page, neither is trimmed.
					String ProductID = row.Cells.FromKey("Customer ID").Value.ToString();
					String CustID = row.Cells.FromKey("Name").Value.ToString();
					String KPIMode = row.Cells.FromKey("KPIMode").Value.ToString();
					String KPI = row.Cells.FromKey("KPIID").Value.ToString();
					switch(KPIMode)
					{
						case "A":
						case "U":
							{
								// KPIID '0' sends the row to CreateNewDepartment even when its
								// mode is 'U'; any other id updates the stored row.
								if(KPI.Equals("0"))
								{
									DBDepartment.CreateNewDepartment(ProductID, CustID);
									LogManager.Log(MessageLogType.Department,"NewDepartment:"+ProductID+":"+CustID.ToString(),"LOFT");
								}
								else
								{
									DBDepartment.UpdateDepartment(ProductID, CustID);
									LogManager.Log(MessageLogType.Department,"UpdateDepartment:"+ProductID+":"+CustID.ToString(),"LOFT");
								}

								break;
							}
						case "D":
							{
								if(KPI!="0")
								{
									// Deletion uses only the id; the name is passed just to the
									// log line. 'D' rows with KPIID '0' make no call.
									DBDepartment.DeleteDepartment(ProductID);
									LogManager.Log(MessageLogType.Department,"DeleteCustomer:"+ProductID+":"+CustID.ToString(),"LOFT");
								}
								break;
							}
					}
					
				}
				
			}
			// Rebinds from the database so the grid shows the saved state rather than the posted
			// edits.
			LoadRecordSet();
		}

		//Checks the Role Permissions for the User.
		private void SecuritySettings()
		{
			// Reuses Session["Perm"] when another page, such as the category page, has already
			// cached it.
			Permission perm = (Permission) Session["Perm"];
			if( perm == null ) perm = GetPermissions();
			if( perm != null )
			{
				lblUser.Text = Session["siteID"] + " / " + perm.Username;
				if( !perm.IsAdmin )
				{
					//Hide the KPIID column in the Grid for Non-Admin
					grdCustomer.DisplayLayout.Bands[0].Columns[0].Hidden = true;
				}
				// Adding is gated by AddProduct, while editing and saving need UpdateProduct.
				cmdAdd.Enabled     = perm.AddProduct;
				cmdEdit.Enabled    = perm.UpdateProduct;
				cmdSave.Enabled    = perm.UpdateProduct;

			}
			// Both flags must be present and read true or false in any case, or Boolean.Parse
			// throws.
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
			CustomPrincipal cp = User as CustomPrincipal;
			if( cp != null )
			{
				CustomIdentity ci = cp.Identity as CustomIdentity;
				// Only the first role's permissions are loaded, then stamped with the user's full
				// name and login name.
				userPerms = DBSecurity.GetRolePermission(ci.Roles[0]);

				//Add the current user values
				userPerms.Username = ci.FirstName + " " + ci.LastName;
				userPerms.UserID = ci.Name;

				// Stores the result under 'Perm', so later requests in the session skip
				// DBSecurity.
				Session.Add( "Perm", userPerms );
			}
			return userPerms;
		}
	}
}
