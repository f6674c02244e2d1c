namespace LabelAssist
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Security.Permissions;
	using System.Security.Principal;

	/// <summary>
	/// Summary description for Member.
	/// </summary>
	public class Member : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton _btnLogout;
		protected System.Web.UI.WebControls.Label _lblUser;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Nothing is shown when the principal is not a CustomPrincipal, so anonymous requests
			// render an empty label.
			CustomPrincipal objPrincipal = User as CustomPrincipal;
			if (objPrincipal != null)
			{
				//Display information about the user.
				CustomIdentity objCustomIdentity = objPrincipal.Identity as CustomIdentity;
				_lblUser.Text = "Hello " + objCustomIdentity.FirstName + " " + objCustomIdentity.LastName + "<br>";
			
				//Check to see if the user is in a role "admin" using IsInRole() function.
				_lblUser.Text += "<br>Role check with IsInRole():<br>";
				if (objPrincipal.IsInRole("admin"))
					_lblUser.Text += "You are an administrator.<br>";
				else
					_lblUser.Text += "You are not an administrator.<br>";
			
				//Check to see if the user is in a role "admin" using PrincipalPermission object.
				_lblUser.Text += "<br>Role check with PrincipalPermission object:<br>";
				PrincipalPermission objPrincipalPermission;
				// A null name matches any user, so only membership in the admin role is demanded.
				objPrincipalPermission = new PrincipalPermission(null, "admin", true);
				try
				{
					// Demand checks the thread's current principal rather than Page.User, so this
					// result can differ from the IsInRole check above if the two principals
					// differ.
					objPrincipalPermission.Demand();
					_lblUser.Text += "PrincipalPermission.Demand() succeeded. You are an administrator.<br>";
				}
				catch (System.Security.SecurityException ex)
				{
					_lblUser.Text += "PrincipalPermission.Demand() failed. You are not an administrator.<br>" + ex.Message;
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
			this._btnLogout.Click += new System.EventHandler(this._btnLogout_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	
		private void _btnLogout_Click(object sender, System.EventArgs e)
		{
			// Removes the forms ticket; the redirect then ends this response.
			System.Web.Security.FormsAuthentication.SignOut();
			Response.Redirect("Default.aspx");
		}

	}
}
