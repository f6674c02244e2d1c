/*
 * Maintains user accounts through a grid page that works like the roles page. The first request
 * checks the session, applies permission-based locks, binds all users from DBUser.DS_GetUsers, and
 * fills a role drop-down from DBSecurity.DS_GetAllRoles. The browser marks added, edited and
 * deleted rows. On Save, cmdSave_Click sends each marked row to the NewUser, UpdateUser or
 * DeleteUser helpers, which log and then call DBUser; it assigns roles through DBUser and reloads
 * the grid. The Permission cached in Session["Perm"] is shared by SecuritySettings, cmdSave_Click
 * and AdminMenu1.
 */
namespace LabelAssist
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Configuration;

    using Infragistics.WebUI.UltraWebGrid;


	/// <summary>
	/// Summary description for Users.
	/// </summary>
	public class Users : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.HyperLink Logout;
        protected System.Web.UI.WebControls.HyperLink Admin;
        protected System.Web.UI.WebControls.HyperLink Label;
        protected System.Web.UI.WebControls.Label lblUser;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.CheckBox cbLPSStatus;
        protected System.Web.UI.WebControls.CheckBox cbPrinting;
        protected System.Web.UI.WebControls.CheckBox cbUpdateProduct;
        protected System.Web.UI.WebControls.CheckBox cbAddProduct;
        protected System.Web.UI.WebControls.CheckBox cbUpdateCustomer;
        protected System.Web.UI.WebControls.CheckBox cbAddCustomer;
        protected System.Web.UI.WebControls.CheckBox cbUpdateLabel;
        protected System.Web.UI.WebControls.CheckBox cbAddLabel;
        protected System.Web.UI.WebControls.TextBox txRoleDescription;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.TextBox txRoleName;
        protected System.Web.UI.WebControls.Label lblDescr;
        protected System.Web.UI.WebControls.Button cmdSave;
        protected System.Web.UI.WebControls.Button cmdAdd;
        protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid grdUser;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox txtUserID;
        protected System.Web.UI.WebControls.Label lblQuantity;
        protected System.Web.UI.WebControls.TextBox txtPwd;
        protected System.Web.UI.WebControls.TextBox txtFname;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.TextBox txtLname;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.CheckBox cbApproved;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.TextBox txtOccupation;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.DropDownList ddRolename;
        protected System.Web.UI.WebControls.Button cmdEdit;
        protected System.Web.UI.WebControls.Button cmdUpdate;
        protected System.Web.UI.WebControls.HyperLink HyperLink7;
        protected System.Web.UI.WebControls.HyperLink InternalLabel;
		protected System.Web.UI.WebControls.Image AlreRiaLogo;

        /// <summary>
        /// Site code from Session["siteID"], used only to pick the logo image.
        /// </summary>
        private string siteid = string.Empty;
        protected global::LabelAssist.UserControls.AdminMenu AdminMenu1;
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Without userName in the session, the request is transferred to TimeOut.aspx with
            // bFlag=0, and the rest of the page setup is skipped.
            if (Session["userName"] == null)
            {
                string m_cmd = "0";
                Server.Transfer("TimeOut.aspx?bFlag=" + m_cmd);
            }
            else
            {
                Permission oPerm = (Permission)Session["Perm"];
                string logoName = string.Empty;
                siteid = Session["siteID"].ToString();
                // "Kali" maps to ci_gradient.gif, and every other site to "<siteID>.jpg" under
                // ~/Images.
                if (siteid.Equals("Kali"))
                    logoName = "ci_gradient.gif";
                else
                    logoName = Session["siteID"] + ".jpg";

                AlreRiaLogo.ImageUrl = "~/Images/" + logoName;

                // The form submit runs fn_ValidateScreen in the browser; returning false stops the
                // postback.
                this.Page.RegisterOnSubmitStatement("OnSubmit", "return fn_ValidateScreen();");

                // Add, Edit and Update act only through these client functions; Save records
                // glbCtrlClicked='Save' before posting back to cmdSave_Click.
                cmdAdd.Attributes.Add("onClick", "return fn_NewRow();");
                cmdEdit.Attributes.Add("onclick", "return fn_Disabled( false );");
                cmdUpdate.Attributes.Add("onClick", "return fn_AddRow();");
                cmdSave.Attributes.Add("OnClick", "glbCtrlClicked='Save'; ");

                // Setup runs once. On postbacks the grid keeps the rows and KPIMode marks sent
                // from the browser, which cmdSave_Click reads after Load. Here SecuritySettings
                // runs before the grid is bound.
                if (!IsPostBack)
                {
                    SecuritySettings();
                    LoadRecordSet();
                    LoadRoles();
                }
            }
		}

        /// <summary>
        /// Binds all users to grdUser; the grid's InitializeLayout then turns the Approved column
        /// into check boxes. A null DataSet leaves the grid unchanged.
        /// </summary>
        private void LoadRecordSet()
        {
            System.Data.DataSet oDS = null;
            oDS = DBUser.DS_GetUsers();
            if (oDS != null)
            {
                grdUser.DataSource = oDS;
                grdUser.DataBind();
            }        
        }
	
        /// <summary>
        /// Fills ddRolename from the first table of all roles, with RoleName as both the shown text
        /// and the value. This gives the browser role names that cmdSave_Click later reads from the
        /// Rolename cell.
        /// </summary>
        private void LoadRoles()
        {
            System.Data.DataSet oDS = null;
            oDS = DBSecurity.DS_GetAllRoles();
            if (oDS != null)
            {
                ddRolename.DataSource = oDS.Tables[0];
                ddRolename.DataTextField = oDS.Tables[0].Columns["RoleName"].ColumnName.ToString();
                ddRolename.DataValueField = oDS.Tables[0].Columns["RoleName"].ColumnName.ToString();
                ddRolename.DataBind();
            }          
        }
        /// <summary>
        /// Writes site and user name into lblUser, hides the first grid column and disables Add,
        /// Save and Edit for non-admins. It sets menu visibility and text from appSettings and
        /// passes the Permission, which may be null, to AdminMenu1.
        /// </summary>
        private void SecuritySettings()
        {
            Permission oPerm = (Permission)Session["Perm"];

            if (oPerm == null)
                oPerm = GetPermissions();

            if (oPerm != null)
            {

                this.lblUser.Text = Session["siteID"] + " / " + oPerm.Username;

                if (!oPerm.IsAdmin)
                {
                    this.grdUser.DisplayLayout.Bands[0].Columns[0].Hidden = true;
                    this.cmdAdd.Enabled = false;
                    this.cmdSave.Enabled = false;
                    this.cmdEdit.Enabled = false;
                }

            }
            bool MyVisibility;
            // The OtherLabel and Label settings must read as true or false, ignoring case and
            // surrounding spaces; other text throws FormatException.
            MyVisibility = System.Boolean.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("OtherLabel").Trim().ToUpper());
            this.InternalLabel.Visible = MyVisibility;

            MyVisibility = System.Boolean.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("Label").Trim().ToUpper());
            this.Label.Visible = MyVisibility;

            this.Admin.Text = System.Configuration.ConfigurationSettings.AppSettings.Get("AdminMenu").Trim();
            this.Label.Text = System.Configuration.ConfigurationSettings.AppSettings.Get("LabelMenu").Trim();

            AdminMenu1.PermissionSettings = oPerm;
        }

        /// <summary>
        /// Looks up permissions for the first role of the CustomIdentity only, stores the full name
        /// and login name on them, and adds the result to the session under "Perm". When User is
        /// not a CustomPrincipal it returns null and nothing is cached.
        /// </summary>
        private Permission GetPermissions()
        {
            Permission oPermission = null;
            CustomPrincipal objPrincipal = User as CustomPrincipal;

            if (objPrincipal != null)
            {
                CustomIdentity objCustomIdentity = objPrincipal.Identity as CustomIdentity;
                oPermission = DBSecurity.GetRolePermission(objCustomIdentity.Roles[0]);
                oPermission.Username = objCustomIdentity.FirstName + " " + objCustomIdentity.LastName;
                oPermission.UserID = objCustomIdentity.Name;
                Session.Add("Perm", oPermission);
            }    
            
            return oPermission;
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
            this.grdUser.InitializeLayout += new Infragistics.WebUI.UltraWebGrid.InitializeLayoutEventHandler(this.grdUser_InitializeLayout);
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

		/// <summary>
		/// Applies every row change marked in the browser and then reloads the grid. Only admins
		/// reach the loop.
		/// </summary>
		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			string sUserName;
			string sMode;
			string sUserID;
			string sFName;
			string sLName;
			string sOccupation;
			string sPwd;
			string sEmail;
			bool bApproved;
			string sRoleName;

			// Hidden buttons do not stop a crafted postback, so the admin check is made here as
			// well; a missing or non-admin Permission ends the method with no writes and no
			// rebind.
			Permission oPerm = (Permission)Session["Perm"];
			if (oPerm == null)
				oPerm = GetPermissions();
			if (oPerm == null || !oPerm.IsAdmin)
				return;

			foreach (UltraGridRow oRow in this.grdUser.Rows)
			{
				// Untouched rows carry a null KPIMode and are passed over.
				if (oRow.Cells.FromKey("KPIMode").Value != null)
				{
					sUserName = oRow.Cells.FromKey("UserName").Value.ToString();
					sMode = oRow.Cells.FromKey("KPIMode").Value.ToString();
					sUserID = oRow.Cells.FromKey("KPIID").Value.ToString();
                    switch (sMode)
                    {
                        // A and U take the same path; KPIID "0" means no stored user yet, so that
                        // row is created whatever its mode letter.
                        case "A":
                        case "U":
                            sFName = oRow.Cells.FromKey("FirstName").Value.ToString();
                            sLName = oRow.Cells.FromKey("LastName").Value.ToString();
                            sOccupation = oRow.Cells.FromKey("Occupation").Value.ToString();
                            sPwd = oRow.Cells.FromKey("Password").Value.ToString();
                            sEmail = oRow.Cells.FromKey("Email").Value.ToString();
                            sRoleName = oRow.Cells.FromKey("Rolename").Value.ToString();
                            bApproved = false;
                            // The Approved cell is converted through its text, so it must read as
                            // a boolean string such as "True".
                            bApproved = System.Convert.ToBoolean(oRow.Cells.FromKey("Approved").Value.ToString());

                            if (sUserID.Equals("0"))
                            {
                                // A new user is stored first and then linked to the chosen role
                                // name; an existing one is updated, then its role is reassigned.
                                NewUser(sUserName, sFName, sLName, sOccupation, sPwd, sEmail, bApproved);
                                DBUser.CreateNewUserRole(sUserName, sRoleName);
                            }
                            else
                            {
                                UpdateUser(sUserName, sFName, sLName, sOccupation, sPwd, sEmail, bApproved);
                                DBUser.UpdateUserRole(sUserName, sRoleName);
                            }
                            break;
                        case "D":
                            // A delete mark on a row whose KPIID is "0" has no stored user behind
                            // it and is ignored; any mode other than A, U or D does nothing.
                            if (sUserID != "0")
                                DeleteUser(sUserName);
                            break;
                    }
				}
			}	

			// Reloads the grid from the database after all rows are processed.
			LoadRecordSet();
		}

		/// <summary>
		/// Logs the user name, first name and last name under "LOFT" before the database update, so
		/// the entry is written even if DBUser.UpdateUser then fails.
		/// </summary>
		private void UpdateUser(string sUserName, string sFName, string sLName, string sOccupation, string sPwd, string sEmail, bool bApproved)
		{
			LogManager.Log(MessageLogType.User, "UpdateUser:" + sUserName + ":" + sFName + ":" + sLName , "LOFT");
			DBUser.UpdateUser(sUserName, sFName, sLName, sOccupation, sPwd, sEmail, bApproved);
		}

		/// <summary>
		/// Logs the deletion before DBUser.DeleteUser runs; the user's role link is not touched
		/// here.
		/// </summary>
		private void DeleteUser(string sUserName)
		{
			LogManager.Log(MessageLogType.User, "DeleteUser:" + sUserName, "LOFT");
			DBUser.DeleteUser(sUserName);
		}

		/// <summary>
		/// Writes a "NewUser" log entry, then creates the account; cmdSave_Click adds the role link
		/// afterwards.
		/// </summary>
		private void NewUser(string sUserName, string sFName, string sLName, string sOccupation, string sPwd, string sEmail, bool bApproved)
		{
			LogManager.Log(MessageLogType.User, "NewUser:" + sUserName + ":" + sFName + ":" + sLName , "LOFT");
			DBUser.CreateNewUser(sUserName,sFName,sLName,sOccupation,sPwd,sEmail,bApproved);
		}
        /// <summary>
        /// Runs when the grid lays out its bound columns; the "Approved" column must exist in the
        /// bound data for FromKey to find it.
        /// </summary>
        private void grdUser_InitializeLayout(object sender, LayoutEventArgs e)
        {
            grdUser.DisplayLayout.Bands[0].Columns.FromKey("Approved").Type = ColumnType.CheckBox;
    }
	}
}
