/*
 * Logs the user out when the logout button is clicked. A print-service handler kept in session is
 * given an event callback and, if still logged in, logged out; then the session is cleared, the
 * forms sign-in is dropped and the browser is sent to the login page.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using System.Net.Sockets;
using LPSHandler;

namespace LabelAssist
{
	public class Logout : System.Web.UI.Page
	{
		#region Control Declaration
		protected System.Web.UI.WebControls.Button cmdLogout;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.WebControls.Label Label1;
		#endregion	//Control Declaration

		#region Page Load
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#endregion	//Page Load

		#region OnInit and InitializeComponent
		override protected void OnInit(EventArgs e)
		{
			// Handlers are wired before base.OnInit so that Page_Load is attached before the page
			// raises Load.
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.cmdLogout.Click += new EventHandler(this.cmdLogout_Click);
			this.Load += new EventHandler(this.Page_Load);
		}
		#endregion

		#region Logout Button Click Event
		private void cmdLogout_Click(object sender, System.EventArgs e)
		{
			LlmClientHandler objLPSHandler = null;
			// get printing handler from session
			objLPSHandler = (LlmClientHandler)Session["LPSHandler"];
			// if handler found
			if(objLPSHandler != null)
			{
				// register event handler
				objLPSHandler.RegisterLPSEventHandler(new LPSClient.LPSEventHandler(OnLPSEvent));
				// logout from LPS
				if(objLPSHandler.LoggedIn)
					objLPSHandler.LogoutOfLPS();
			}
			// The session clear and sign-out run even when no handler was stored in session.
			LogManager.Log(MessageLogType.Logout,"Loggedout successfully","LOFT");
            Session.Remove("Perm");
            Session.RemoveAll();
            System.Web.Security.FormsAuthentication.SignOut();
            // Response.Redirect ends the response here, so no later page output is sent.
            Response.Redirect("Login.aspx");
		}
		#endregion

		#region OnLPSEvent function
		private void OnLPSEvent(System.Object sender, LPSEventArgs e)
		{
			lblStatus.Text = "ERROR !!! " +e.Type+ ":"+ e.StrMessage;
		}
		#endregion
	}
}
