using System;
using System.Web.Security;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Security.Principal;
using System.Security.Cryptography;
using LabelAssist.UserControls;

namespace LabelAssist
{
	public class Admin : System.Web.UI.Page
	{
		#region WebControls
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.LinkButton _btnLogout;
		#endregion WebControls


		#region EventHandlers
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Context.User is a CustomPrincipal only for users signed in through the application's
			// own principal; otherwise the welcome text is left unchanged.
			CustomPrincipal User = Context.User as CustomPrincipal;
								

			if (User != null)
			{
				CustomIdentity ci = User.Identity as CustomIdentity;
				
				Label1.Text = "Welcome " + ci.FirstName+ " " + ci.LastName + "<br>";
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
			this._btnLogout.Click += new System.EventHandler(this._btnLogout_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#endregion
		#region Private Functions

		private void _btnLogout_Click(object sender, System.EventArgs e)
		{
			// SignOut clears the forms authentication ticket before the redirect.
			// Response.Redirect ends the response, so nothing after it runs.
			FormsAuthentication.SignOut();	
			Response.Redirect("Default.aspx");
		}
		#endregion

	}
}
