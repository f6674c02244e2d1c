/*
 * Turns the admin navigation links and buttons on or off from a Permission object. The write-only
 * PermissionSettings property is the only way into SecuritySettings. A hosting page such as
 * AuditLog sets it, and this control's Page_Load sets it again from the Permission cached in
 * Session["Perm"]. Because a page's Load runs before its child controls' Load, the session value
 * is the one applied last.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI.UltraWebGrid.ExcelExport;

namespace LabelAssist.UserControls
{
	/// <summary>
	///		Summary description for AdminMenu.
	/// </summary>
	public class AdminMenu : System.Web.UI.UserControl
	{
		#region WebControls

		protected System.Web.UI.WebControls.HyperLink HyperLinkUser;
		protected System.Web.UI.WebControls.HyperLink HyperLinkRoles;
		protected System.Web.UI.WebControls.HyperLink HyperLinkCustomer   = null;
		protected System.Web.UI.WebControls.HyperLink HyperLinkProduct    = null;
		protected System.Web.UI.WebControls.HyperLink HyperlinkConfig     = null;
		protected System.Web.UI.WebControls.Button btnUsers;
		protected System.Web.UI.WebControls.Button btnRoles;
		protected System.Web.UI.WebControls.Button btnCustomer;
		protected System.Web.UI.WebControls.Button btnProduct;
		protected System.Web.UI.WebControls.Button btnConfig;
		protected System.Web.UI.WebControls.Button btnAudit;
		protected System.Web.UI.WebControls.HyperLink HyperLinkAuditLog;

		#endregion

		#region EventHandlers

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Reads the Permission that AuditLog.GetPermissions caches; this runs on every
			// request, including postbacks where the hosting page does not set the property.
			Permission Perm = (Permission) Session["Perm"];
			PermissionSettings = Perm;
		}

		#endregion

		#region Web Form Designer generated code

		protected override void OnInit(EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region "Properties"
		/// <summary>
		/// Property to Set User Security  settings
		/// </summary>
		public Permission PermissionSettings
		{
			// Setting the property applies the permissions at once and keeps no copy, so nothing
			// can be read back.
			set
			{
				SecuritySettings(value);
			}
		}
		#endregion
		#region "Private Function"
		/// <summary>
		/// Security functions
		/// </summary>
		private void SecuritySettings(Permission perm)
		{
			// Links for roles, users and the audit log stay enabled for everyone, while the
			// matching buttons need IsAdmin; for both link and button, configuration follows
			// LPSStatus, customers follow AddCustomer and products follow AddProduct.
			HyperlinkConfig.Enabled  = perm.LPSStatus;
			HyperLinkCustomer.Enabled   = perm.AddCustomer;
			HyperLinkProduct.Enabled  = perm.AddProduct;
			HyperLinkRoles.Enabled  = true;
			HyperLinkUser.Enabled  = true;
			HyperLinkAuditLog.Enabled = true;
			btnCustomer.Enabled = perm.AddCustomer;
			btnRoles.Enabled  = perm.IsAdmin;
			btnUsers.Enabled  = perm.IsAdmin;
			btnAudit.Enabled  = perm.IsAdmin;
			btnConfig.Enabled  = perm.LPSStatus;
			btnProduct.Enabled  = perm.AddProduct;
		}
		#endregion
	}
}
