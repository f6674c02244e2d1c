using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

namespace LabelAssist
{
	/// <summary>
	/// Authenticates the user and fills the session values that other pages read: siteID, Perm,
	/// userName and LPSHandler.
	/// </summary>
	public class Login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox _txtUserName;
		protected System.Web.UI.WebControls.TextBox _txtPassword;
		protected System.Web.UI.WebControls.DropDownList ddListServers;
		protected System.Web.UI.WebControls.Button _btnLogin;
		protected System.Web.UI.WebControls.Image AlreRiaLogo;
		protected System.Web.UI.WebControls.Label LabelError;



		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{
				// Bound on the first load only, so the posted server selection survives the
				// postback.
				this.ddListServers.DataSource=Global.Servers;
				this.ddListServers.DataBind();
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
			this._btnLogin.Click+=new EventHandler(btnLogin_Click);
			this.Load+=new EventHandler(Page_Load);
		}
		#endregion

		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			SecurityManager security=new SecurityManager();
			string userName = this._txtUserName.Text;
			string password = this._txtPassword.Text;

			// siteID is stored before authentication, so it is set even when login fails. Other
			// pages read it only once userName is present.
			Session.Add("siteID",this.ddListServers.SelectedItem.ToString());
			
            if(security.Authenticate(userName,password))
			{
				FormsAuthentication.SetAuthCookie(userName,true);
				FormsAuthentication.RedirectFromLoginPage(userName, false);
				// Perm is stored only when User is a CustomPrincipal. Otherwise pages build it
				// later through their own GetPermissions.
				GetPermissions();
				Session.Add("userName",userName);

				//Logging section
				LogManager.Log(MessageLogType.Login, "Logged in successfully", "LOFT");
				Initilize();
			}
			else
				this.LabelError.Text="Invalid user name or password. Please try again.";

		}
		#region "Private Methods"
		/// <summary>
		/// Creates one LPS handler per login and keeps it in session. LPSStatus connects it to the
		/// server on first use.
		/// </summary>
		private void Initilize()
		{
			LPSHandler.LlmClientHandler lc=null;
			lc = new LPSHandler.LlmClientHandler(new LPSHandler.LPSClient.LPSEventHandler(this.OnLPSEvent));
			if(lc != null)
			{
				Session.Add("LPSHandler", lc);
			}
		}
		private void OnLPSEvent(object sender, LPSHandler.LPSEventArgs e)
		{
			this.LabelError.Text="ERROR !!! " + e.Type.ToString()+":"+e.StrMessage;

			Exception ex = new Exception(e.StrMessage);
			LogManager.WriteEventLog(e.obj as Exception, LogType.Warning);
		}
		private void GetPermissions()
		{
			// Get a custom principal 
			CustomPrincipal customPrincipal = this.User as CustomPrincipal; 
			
			// Make sure we got it 
			if (customPrincipal != null) 
			{ 
				// Get an Identity we can use 
				CustomIdentity customIdentity = customPrincipal.Identity as CustomIdentity; 
				
				// Display information about the user 
				this.LabelError.Text = "Welcome " + customIdentity.FirstName + " " + customIdentity.LastName + ". Initilizing. Please wait...<br>"; 
 
				//Get user permissions selected the site from the list and store in session for use in rest of the application
				Permission perm = DBSecurity.GetRolePermission(customIdentity.Roles[0]);
				perm.Username = customIdentity.FirstName + " " + customIdentity.LastName;
				perm.UserID = customIdentity.Name;
				Session.Add("Perm",perm);
			} 

		}

		#endregion
	}
}
