namespace LabelAssist
{
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

/// <summary>
	/// Summary description for TimeOut.
	/// </summary>
	public class TimeOut : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Button cmdSignOn;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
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
            this.cmdSignOn.Click += new System.EventHandler(this.cmdSignOn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

        private void cmdSignOn_Click(object sender, System.EventArgs e)
        {
			LogManager.Log(MessageLogType.Logout, "Session Timeout. Logged out successfully", "LOFT");
			// Clearing the session removes userName and Perm, so other pages treat the next
			// request as not logged in.
			Session.RemoveAll();
			// Both the session and the forms ticket must be dropped, otherwise the user would
			// still be authenticated with an empty session.
			System.Web.Security.FormsAuthentication.SignOut();
			Response.Redirect("Login.aspx");
        }
	}
}
