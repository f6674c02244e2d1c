using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LPSHandler;
using System.Web.Security;

namespace LabelAssist
{
	/// <summary>
	/// Lets any logged-in user change their own password; the save button is enabled regardless of
	/// role.
	/// </summary>
	public class PasswordChange : System.Web.UI.Page
	{
		#region "Form Controls"
		protected System.Web.UI.WebControls.HyperLink Logout;
		protected System.Web.UI.WebControls.HyperLink Admin;
		protected System.Web.UI.WebControls.HyperLink Label;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Image AlreRiaLogo;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.WebControls.Button cmdSave;
		protected System.Web.UI.WebControls.TextBox txNewPwdConfirm;
		protected System.Web.UI.WebControls.TextBox txNewPwd;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.TextBox txOldPwd;
		protected System.Web.UI.WebControls.Label lblDescr;
		protected System.Web.UI.WebControls.Label lblQuantity;
		protected System.Web.UI.WebControls.HyperLink InternalLabel;
		#endregion

		#region "User defined variables"
		protected LPSHandler.LlmClientHandler lc=null;
		/// <summary>
		/// Set by SecuritySettings on every Page_Load, which runs before cmdSave_Click in the page
		/// lifecycle.
		/// </summary>
		Permission perm=null;
		private string siteid=string.Empty;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			#region "User Check"
			// A null userName means no login or an expired session. Server.Transfer ends the
			// request.
			if(((string)Session["userName"]==null) )
			{
				string bFlag="0";
				Server.Transfer("TimeOut.aspx?bFlag="+bFlag);
			}
			else
			{
				string strLogo=string.Empty;
				siteid = Session["siteID"].ToString();
				if(siteid.Equals("Kali"))
					strLogo="ci_gradient.gif";
				else
					strLogo=Session["siteID"]+".jpg";
				AlreRiaLogo.ImageUrl="~/Images/"+strLogo ;
				//SetSecuritySettings for user on page load
				SecuritySettings();
			}
			#endregion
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
			this.txOldPwd.TextChanged+=new EventHandler(txOldPwd_TextChanged);
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		#region "Event Handlers"

		/// <summary>
		/// The old password is checked before the new fields. It is trimmed for validation. The
		/// blank test trims the new values, but the match and the stored password use the untrimmed
		/// text.
		/// </summary>
		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			//Validate current password with one stored in Database
			if(!DBSecurity.ValidUser(perm.UserID, txOldPwd.Text.Trim()))
			{
				this.lblStatus.ForeColor=Color.Red;
				this.lblStatus.Text="Authentication failure. Invalid old password entered"; 
				return;
			}
			else
			{
				if( txNewPwd.Text.Trim().Length == 0 || txNewPwdConfirm.Text.Trim().Length == 0 )
				{
					this.lblStatus.Text="Password cannot be blank. Please try again.";
					this.lblStatus.ForeColor=Color.Red;
					return;
				}
				else if (txNewPwd.Text.Equals(txNewPwdConfirm.Text))
				{
					// Validation used perm.UserID and this uses Identity.Name. GetPermissions and
					// the login page both set UserID from that same name.
					DBSecurity.ChangePasswordForLoggedOnUser(this.User.Identity.Name,this.txNewPwdConfirm.Text);
					this.lblStatus.Text="Password changed successfully"; 
					this.lblStatus.ForeColor=Color.Blue;
				}
				else
				{
					this.lblStatus.Text="Password and confirmation password do not match. Please try again.";
					// On mismatch both new-password boxes are emptied, so the user re-enters both.
					this.txNewPwd.Text="";
					this.txNewPwdConfirm.Text="";
					this.lblStatus.ForeColor=Color.Red;
				}
			}
		}
		#endregion

		private void SecuritySettings()
		{
			//Check for user preferences on Session object
			perm = (Permission)Session["Perm"];
			if(perm == null)
				perm=this.GetPermissions();
			
			if(perm!=null)
			{
				this.lblUser.Text=Session["siteID"] + " / "+perm.Username;
				//This page is accessible for all users
				this.cmdSave.Enabled=true;
			}
			//Hide Label link if web.config is set toFalse
			bool otherlbl=bool.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("OtherLabel").Trim().ToUpper());
			this.InternalLabel.Visible=otherlbl;
			otherlbl=bool.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("Label").Trim().ToUpper());
			this.Label.Visible=otherlbl;

			//Overwrite menu links from web.config
			this.Admin.Text = System.Configuration.ConfigurationSettings.AppSettings.Get("AdminMenu").Trim();
			this.Label.Text=System.Configuration.ConfigurationSettings.AppSettings.Get("LabelMenu").Trim();

			//Validations
			if(perm != null)
				MasterMenuSettings(perm);
			

		}
		
		/// <summary>
		/// Enable admin menu based on available rights
		/// </summary>
		private void MasterMenuSettings(Permission perm)
		{
			// The admin link stays enabled if any one of the four admin rights is granted.
			if (!perm.AddProduct && !perm.LPSStatus && !perm.UpdateCustomer && !perm.UpdateProduct)
				this.Admin.Enabled=false;
			else
				this.Admin.Enabled=true;
		}

		#region "Delegates"
		private void OnLPSEvent(object sender, LPSEventArgs e)
		{
			this.lblStatus.Text="ERROR !!! " + e.Type.ToString()+":"+e.StrMessage;
		}
		#endregion

		/// <summary>
		/// Clears a previous result once the old password is edited. TextChanged is raised on the
		/// next postback.
		/// </summary>
		private void txOldPwd_TextChanged(object sender, System.EventArgs e)
		{
			this.lblStatus.Text="";
			
		}
		/// <summary>
		/// Returns null when User is not a CustomPrincipal. Only the first role decides the
		/// permission, and the result is cached in session under "Perm".
		/// </summary>
		private Permission GetPermissions()
		{
			Permission perm=null;
			// Get a custom principal 
			CustomPrincipal customPrincipal = this.User as CustomPrincipal; 
			
			// Make sure we got it 
			if (customPrincipal != null) 
			{ 
				// Get an Identity we can use 
				CustomIdentity customIdentity = customPrincipal.Identity as CustomIdentity; 
				
 
				//Get user permissions selected the site from the list and store in session for use in rest of the application
				perm = DBSecurity.GetRolePermission(customIdentity.Roles[0]);
				perm.Username = customIdentity.FirstName + " " + customIdentity.LastName;
				perm.UserID = customIdentity.Name;
				Session.Add("Perm",perm);
			} 
			return perm;
		}
	}
}
