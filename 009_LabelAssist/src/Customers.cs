/*
 * Shows and edits the customer list in an Infragistics grid. Requests without a user name in
 * session go to the timeout page. Other requests set a site logo and attach browser-side handlers,
 * and on the first request they bind the grid and apply the user's permissions. On Save, each grid
 * row marked with a mode is created, updated or deleted through DBCustomer and logged, and the
 * grid is then reloaded. Permissions are read from the session or built from the current principal
 * and cached there.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.UltraWebGrid;
using System.Configuration;

namespace LabelAssist
{
	/// <summary>
	/// Summary description for Customers.
	/// </summary>
	public class Customers : System.Web.UI.Page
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
		protected System.Web.UI.WebControls.HyperLink InternalLabel;
		protected System.Web.UI.WebControls.Image AlreRiaLogo;
		protected global::LabelAssist.UserControls.AdminMenu AdminMenu1;
		/// <summary>
		/// Filled from Session["siteID"] on each request that has a user, and used to pick the logo
		/// file.
		/// </summary>
		string siteid=string.Empty;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["userName"]==null)
			{
				string bFlag = "0";
				Server.Transfer("TimeOut.aspx?bFlag=" + bFlag);
				return;					
			}
			else
			{
				string imgName=string.Empty;
				// ToString throws a NullReferenceException if Session["siteID"] is missing while
				// userName is present.
				siteid = Session["siteID"].ToString();
				// For example, site "Kali" gets ci_gradient.gif, and site "North" gets North.jpg.
				if (siteid.Equals("Kali"))
					imgName = "ci_gradient.gif";
				else
					imgName = Session["siteID"] + ".jpg";
				
				AlreRiaLogo.ImageUrl = "~/Images/" + imgName;
			// Put user code to initialize the page here
				this.Page.RegisterOnSubmitStatement("OnSubmit","return fn_ValidateScreen();");
				
				// These scripts run in the browser before the post, and a handler that returns
				// false cancels it.
				cmdAdd.Attributes.Add("onClick","return fn_NewRow();");
				cmdEdit.Attributes.Add("onclick","return fn_Disabled( false );");
				cmdUpdate.Attributes.Add("onClick","return fn_AddRow();");
				cmdSave.Attributes.Add("OnClick","glbCtrlClicked='Save'; ");
				// Binding only on the first request keeps posted-back rows, with their edits, from
				// being replaced before cmdSave_Click reads them.
				if(!IsPostBack)
				{
					LoadRecordSet();
					SecuritySettings();
				}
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// If DS_GetAllCustomer returns null, the grid keeps whatever it was already showing.
		/// </summary>
		private void LoadRecordSet(){
			System.Data.DataSet ds = null;
			ds = DBCustomer.DS_GetAllCustomer();

			if( ds != null ) {
				grdCustomer.DataSource	= ds;
				grdCustomer.DataBind();
			}
		}
		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			String str=Convert.ToString(Session["Test"]);
			string cid, cname, rowmode,rowid;
			foreach(UltraGridRow dr in grdCustomer.Rows)
			{
				// Rows with no KPIMode value were not touched and are skipped.
				if(dr.Cells.FromKey("KPIMode").Value != null)
				{
					cid = dr.Cells.FromKey("Customer ID").Value.ToString();
					cname = dr.Cells.FromKey("Name").Value.ToString();
					rowmode = dr.Cells.FromKey("KPIMode").Value.ToString();
					rowid = dr.Cells.FromKey("KPIID").Value.ToString();
					// Modes "A" and "U" share one path, where KPIID "0" marks a row not yet
					// stored. A "U" row with KPIID "0" is therefore created, not updated.
					switch(rowmode){
						case "A":
						case "U":							
							if(rowid.Equals("0")){
								DBCustomer.CreateNewCustomer(cid, cname);
								LogManager.Log(MessageLogType.Customer,"NewCustomer:" + cid + ":" + cname,"LOFT");
							}else{
								DBCustomer.UpdateCustomer(cid, cname);
								LogManager.Log(MessageLogType.Customer,"UpdateCustomer:" + cid + ":" + cname,"LOFT");
							}
							break;
						case "D":
							// A deleted row whose KPIID is "0" was never stored, so it is simply
							// dropped.
							if(rowid != "0"){
								DBCustomer.DeleteCustomer(cid) ;
								LogManager.Log(MessageLogType.Customer,"DeleteCustomer:" + cid + ":" + cname,"LOFT");
							}
							break;
						default:
							break;
					}
				}
			}
			// Rebinding afterwards makes the grid show the stored data, including new customers.
			LoadRecordSet();
		}

		private void SecuritySettings()
		{
			// If no permission is found, the buttons and labels keep their markup settings, but
			// the menu settings below still run.
			Permission perm = (Permission) Session["Perm"];
			if (perm == null)
				perm = GetPermissions();
			if (perm != null)
			{
				lblUser.Text=Session["siteID"] + " / " + perm.Username;
				if(!perm.IsAdmin)
					grdCustomer.DisplayLayout.Bands[0].Columns[0].Hidden=true;
				cmdAdd.Enabled=perm.AddCustomer;
				// Both Edit and Save need either add or update rights.
				if(perm.AddCustomer || perm.UpdateCustomer)
				{
					cmdEdit.Enabled=true;
					cmdSave.Enabled=true;
				}
				else
				{
					cmdEdit.Enabled=false;
					cmdSave.Enabled=false;
				}
			}
			// Boolean.Parse accepts "TRUE" or "FALSE" and throws on any other text. A missing key
			// fails at Trim.
			bool flag = Boolean.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("OtherLabel").Trim().ToUpper());
			InternalLabel.Visible = flag;

			flag = Boolean.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("Label").Trim().ToUpper());
			Label.Visible = flag;

			Admin.Text = System.Configuration.ConfigurationSettings.AppSettings.Get("AdminMenu").Trim();
			Label.Text = System.Configuration.ConfigurationSettings.AppSettings.Get("LabelMenu").Trim();
			this.AdminMenu1.PermissionSettings = perm;
		}

		/// <summary>
		/// Returns null when User is not a CustomPrincipal. Otherwise it takes the permission of
		/// the identity's first role, fills in the user's name and ID, and stores the result under
		/// "Perm" so that later requests reuse it.
		/// </summary>
		private Permission GetPermissions()
		{
			Permission perm=null;
			CustomPrincipal p = User as CustomPrincipal;
			if(p!=null)
			{
				CustomIdentity ci=p.Identity as CustomIdentity;
				perm = DBSecurity.GetRolePermission(ci.Roles[0]);
				perm.Username=ci.FirstName+ " " +ci.LastName;
				perm.UserID=ci.Name;
				Session.Add("Perm", perm);
			}
			return perm;
		}
	}
}
