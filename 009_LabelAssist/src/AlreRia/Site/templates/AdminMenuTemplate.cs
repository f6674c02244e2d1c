namespace AlreRia.Site.templates {
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using AlreRia.Portals.Framework;
	
	/// <summary>
	///		Summary description for AdminMenuTemplate.
	/// </summary>
	public class AdminMenuTemplate : AlreRia.Portals.Framework.PortalTemplate {
		protected AlreRia.Portals.Framework.RegionPlaceHolder ToolPane;
		protected AlreRia.Portals.Framework.RegionPlaceHolder ContentPlaceHolder;
		protected System.Web.UI.WebControls.Image AlreRiaLogo;
		protected System.Web.UI.WebControls.Label UserName;
		protected System.Web.UI.WebControls.HyperLink HyperLink4;
		protected System.Web.UI.WebControls.HyperLink HyperLink5;
		protected System.Web.UI.WebControls.HyperLink HyperLink6;
		protected System.Web.UI.WebControls.HyperLink HyperLink7;
		protected AlreRia.Portals.Framework.RegionPlaceHolder MenuPlaceHolder;
		protected System.Web.UI.WebControls.HyperLink Label;
		protected System.Web.UI.WebControls.HyperLink Admin;
		protected System.Web.UI.WebControls.HyperLink Logout;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.HyperLink HyperLink3;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
	
		/// <summary>
		/// Runs on every request, postbacks included, so the label follows the current session
		/// values.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e) {
			// Put user code to initialize the page here
			UserName.Text=GetUserName();
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Page_Load is attached before the
		/// base init finishes.
		/// </summary>
		override protected void OnInit(EventArgs e) {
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
		private void InitializeComponent() {    
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// the function to get the logged in user name
		/// </summary>
		private string GetUserName()
		{
			// Builds "siteID/userName". For example, site "S1" and user "bob" give "S1/bob". With
			// only the site set the result ends in "/", and with neither set it is empty. Trim
			// strips whitespace only, not the slash.
			string strUser=string.Empty;
			if (Session["siteID"] != null)
				strUser = Session["siteID"] + "/";
			if (Session["userName"] != null)
				strUser = strUser + Session["userName"];
			return strUser.Trim(); 

		}
		#endregion
	}
}
