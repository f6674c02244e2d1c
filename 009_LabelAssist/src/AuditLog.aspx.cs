/*
 * Shows the application's message log in a paged grid that can be filtered by log type and
 * exported to Excel. Page_Load checks the session for a user and sets the site logo. On the first
 * request it also fills the type list from MessageLogType, loads every log row and applies menu
 * visibility and permissions. The filter, pager and export handlers all reload through LoadRecord,
 * which turns the selected type into the argument for LoadRecordSet and DBMessageLog.DS_GetMsgLog.
 * The Permission object is cached in Session["Perm"] and shared with the AdminMenu control.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI.UltraWebGrid.ExcelExport;
using LabelAssist;
using LabelAssist.UserControls;

namespace LabelAssist
{
	public class AuditLog : System.Web.UI.Page
	{
		#region "Web Controls"
		protected System.Web.UI.WebControls.HyperLink Logout;
		protected System.Web.UI.WebControls.HyperLink Admin;

		protected System.Web.UI.WebControls.HyperLink Label;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.TextBox txtOccupation;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.CheckBox cbApproved;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtLname;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtFname;
		protected System.Web.UI.WebControls.TextBox txtPwd;
		protected System.Web.UI.WebControls.Label lblQuantity;
		protected System.Web.UI.WebControls.TextBox txtUserID;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label5;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid grdLog; 
		protected System.Web.UI.WebControls.Button cmdExport;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList ddListType;		
		protected Infragistics.WebUI.UltraWebGrid.ExcelExport.UltraWebGridExcelExporter UltraWebGridExcelExporter1;
		protected System.Web.UI.WebControls.HyperLink InternalLabel;
		protected System.Web.UI.WebControls.Image AlreRiaLogo;
		protected global::LabelAssist.UserControls.AdminMenu AdminMenu1;
		#endregion "Web Controls"
		#region "EventHandlers"
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without a user name in the session, the request is handed to the time-out page with
			// bFlag set to 0. Server.Transfer ends the current response, so the code after it only
			// runs for a session that has a user.
			if ((string)Session["userName"] == null) 
			{
				string strFlag = "0";
				Server.Transfer("TimeOut.aspx?bFlag=" + strFlag);
			}
			else
			{
				string stLogo = string.Empty;
				// Site "Kali" uses a fixed gradient image, and any other site ID names its own
				// logo, so site "North" gives ~/Images/North.jpg.
				if (Session["siteID"].Equals("Kali"))
					stLogo = "ci_gradient.gif";
				else
					stLogo = Session["siteID"] + ".jpg";
				AlreRiaLogo.ImageUrl = "~/Images/" + stLogo;

			}

			


			// Only the first request binds the list, loads the log and applies the settings;
			// postbacks rebind through the event handlers instead.
			if (!this.IsPostBack)
			{
				ddListType.DataSource = Enum.GetNames(typeof(MessageLogType));
				ddListType.DataBind();
				// The initial load passes -1 directly and does not read the selected item, so the
				// preselected index has no effect on this first grid content.
				ddListType.SelectedIndex = 12;
				LoadRecordSet(-1);
				SecuritySettings();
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
			this.ddListType.SelectedIndexChanged += new System.EventHandler(this.ddListType_SelectedIndexChanged);
			this.cmdExport.Click += new System.EventHandler(this.cmdExport_Click);
			this.grdLog.PageIndexChanged += new Infragistics.WebUI.UltraWebGrid.PageIndexChangedEventHandler(this.grdLog_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#endregion
		#region "Functions"
		private void SecuritySettings()
		{
			// Reuses the Permission cached by an earlier request and rebuilds it from the
			// signed-in identity only when the session has none.
			Permission perm = (Permission) Session["Perm"]; 
			if ( perm == null) 
				perm=GetPermissions();
			
			if(perm!=null)
			{
				lblUser.Text =  Session["siteID"] + " / " + perm.Username;
				if(!perm.IsAdmin) {
				}
			}

			// bool.Parse accepts "TRUE" or "FALSE" after upper-casing; a missing key or any other
			// text raises an exception.
			bool booFlag = bool.Parse(ConfigurationSettings.AppSettings.Get("OtherLabel").Trim().ToUpper());
			InternalLabel.Visible=booFlag;

			booFlag = bool.Parse(ConfigurationSettings.AppSettings.Get("Label").Trim().ToUpper());
			Label.Visible=booFlag;

			Admin.Text = ConfigurationSettings.AppSettings.Get("AdminMenu").Trim();
			Label.Text = ConfigurationSettings.AppSettings.Get("LabelMenu").Trim();

			AdminMenu1.PermissionSettings= perm;
		}

		/// <summary>
		/// Builds the permission set from the first role of the custom identity only, stamps it
		/// with the user's name and ID, and caches it in Session["Perm"], where AdminMenu's
		/// Page_Load also reads it; returns null when the principal is not a CustomPrincipal.
		/// </summary>
		private Permission GetPermissions()
		{
			Permission perm = null;
			CustomPrincipal User = Context.User as CustomPrincipal;
			if (User != null)
			{
				CustomIdentity ci = User.Identity as CustomIdentity;
				perm= DBSecurity.GetRolePermission(ci.Roles[0]);
				perm.Username=ci.FirstName + " " + ci.LastName;
				perm.UserID=ci.Name;
				Session.Add("Perm",perm);
			}
			return perm;

		}

		/// <summary>
		/// Paging is switched off and the grid reloaded so the exporter sees every row, not just
		/// the current page; paging is then restored and the grid reloaded so the page renders as
		/// before.
		/// </summary>
		private void cmdExport_Click(object sender, System.EventArgs e)
		{
			grdLog.DisplayLayout.Pager.AllowPaging=false;
			LoadRecord();
			UltraWebGridExcelExporter1.Export(grdLog);
			grdLog.DisplayLayout.Pager.AllowPaging=true;
			LoadRecord();
		}

		private void LoadRecord()
		{
			// The "All" entry maps to -1 and any other entry to its position in the list, so the
			// third name in the list loads type 2.
			if (ddListType.SelectedItem.Text.Equals(MessageLogType.All.ToString()))
				LoadRecordSet(-1);
			else
				LoadRecordSet(this.ddListType.SelectedIndex);
		}

		private void ddListType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A new filter restarts at pager index 1, so the grid is not left on a page number the
			// new result may not reach.
			grdLog.DisplayLayout.Pager.CurrentPageIndex=1;
			LoadRecord();
		}

		private void grdLog_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			// Stores the requested page index, then rebinds with the current filter so the grid
			// shows that page.
			grdLog.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
			LoadRecord();
		}
		
		private void LoadRecordSet(int iType)
		{
			DataSet MessageLogset = null;
			
			MessageLogset = DBMessageLog.DS_GetMsgLog( iType);

			// A null result leaves the grid bound to whatever it showed before.
			if (MessageLogset != null )
			{
				this.grdLog.DataSource = MessageLogset;
				this.grdLog.DataBind();				
			}
		}

		#endregion

	}
}
