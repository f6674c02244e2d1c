/*
 * Maintains roles through a grid page. On the first request it checks the session, binds every
 * role from DBSecurity.DS_GetAllRoles into grdRoles, and locks editing for non-admins. Rows are
 * added, edited and marked in the browser by script functions wired to the buttons. Save posts the
 * grid back, and cmdSave_Click writes each marked row through DBSecurity, logs it with LogManager
 * and rebinds the grid. GetPermissions caches the user's Permission in Session["Perm"], where
 * SecuritySettings, cmdSave_Click and the admin menu control read it.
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
	/// Summary description for Roles.
	/// </summary>
	public class Roles : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.HyperLink Logout;
        protected System.Web.UI.WebControls.HyperLink Admin;
        protected System.Web.UI.WebControls.HyperLink Label;
        protected System.Web.UI.WebControls.Label lblUser;
        protected System.Web.UI.WebControls.TextBox txtOccupation;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.CheckBox cbApproved;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox txtLname;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtFname;
        protected System.Web.UI.WebControls.Label lblDescr;
        protected System.Web.UI.WebControls.TextBox txtPwd;
        protected System.Web.UI.WebControls.Label lblQuantity;
        protected System.Web.UI.WebControls.TextBox txtUserID;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Button cmdAdd;
        protected System.Web.UI.WebControls.Button cmdSave;
        protected System.Web.UI.WebControls.Label Label5;
        protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid grdRoles;
        protected System.Web.UI.WebControls.TextBox txRoleName;
        protected System.Web.UI.WebControls.TextBox txRoleDescription;
        protected System.Web.UI.WebControls.CheckBox cbAddLabel;
        protected System.Web.UI.WebControls.CheckBox cbUpdateLabel;
        protected System.Web.UI.WebControls.CheckBox cbAddCustomer;
        protected System.Web.UI.WebControls.CheckBox cbUpdateCustomer;
        protected System.Web.UI.WebControls.CheckBox cbAddProduct;
        protected System.Web.UI.WebControls.CheckBox cbUpdateProduct;
        protected System.Web.UI.WebControls.CheckBox cbPrinting;
        protected System.Web.UI.WebControls.CheckBox cbLPSStatus;
        protected System.Web.UI.WebControls.Button cmdUpdate;
        protected System.Web.UI.WebControls.Button cmdEdit;
        protected System.Web.UI.WebControls.HyperLink InternalLabel;
		protected System.Web.UI.WebControls.Image AlreRiaLogo;

        /// <summary>
        /// Site code read from Session["siteID"] on each load; it only chooses the logo file.
        /// </summary>
        private string siteid = string.Empty;
        protected global::LabelAssist.UserControls.AdminMenu AdminMenu1;
        protected System.Web.UI.WebControls.HyperLink Help;

        private void Page_Load(object sender, System.EventArgs e)
		{

            // A session without userName is sent to TimeOut.aspx with bFlag=0; Server.Transfer
            // ends the current response there.
            if (Session["userName"] == null)
            {
                string m_cmd = "0";
                Server.Transfer("TimeOut.aspx?bFlag=" + m_cmd);
            }
            else
            {
                string logoName = string.Empty;
                siteid = Session["siteID"].ToString();
                // The site "Kali" gets a fixed gif, and any other site uses its own id as a jpg
                // name, so siteID "North" gives ~/Images/North.jpg.
                if (siteid.Equals("Kali"))
                    logoName = "ci_gradient.gif";
                else
                    logoName = Session["siteID"] + ".jpg";

                AlreRiaLogo.ImageUrl = "~/Images/" + logoName;

                // Every form submit first runs the client function fn_ValidateScreen, and a false
                // result cancels it.
                this.Page.RegisterOnSubmitStatement("OnSubmit", "return fn_ValidateScreen();");

                // Add, Edit and Update have no server click handler: their client functions do the
                // row work and return a value that can cancel the postback. Save sets
                // glbCtrlClicked and then posts back to cmdSave_Click.
                cmdAdd.Attributes.Add("onClick", "return fn_NewRow();");
                cmdEdit.Attributes.Add("onclick", "return fn_Disabled( false );");
                cmdUpdate.Attributes.Add("onClick", "return fn_AddRow();");
                cmdSave.Attributes.Add("OnClick", "glbCtrlClicked='Save'; ");

                // Binding only on the first request keeps the rows posted back from the browser,
                // with their KPIMode marks, for cmdSave_Click to read, since Load runs before the
                // click handler.
                if (!IsPostBack)
                {
                    LoadRecordSet();
                    SecuritySettings();
                }
            }
		}

        /// <summary>
        /// Replaces the grid contents with all roles from the database; a null DataSet leaves the
        /// current rows as they are.
        /// </summary>
        private void LoadRecordSet()
        {
            System.Data.DataSet oDS = null;
            oDS = DBSecurity.DS_GetAllRoles();
            if (oDS != null)
            {
                grdRoles.DataSource = oDS;
                grdRoles.DataBind();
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
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

        /// <summary>
        /// Walks every grid row and applies the browser's pending change for each one: add or
        /// update for modes A and U, delete for D. It then reloads the grid.
        /// </summary>
        private void cmdSave_Click(object sender, System.EventArgs e)
        {
            string sRoleName;
            string sMode;
            string sRoleID;
            string sDescr;
            Permission oPermission;

            // The admin check is repeated on the server because disabled buttons only change the
            // rendered page. With no cached or buildable Permission, or a non-admin one, nothing
            // is saved and the grid is not rebound.
            oPermission = (Permission) Session["Perm"];
            if (oPermission == null)
                oPermission = GetPermissions();
            if (oPermission == null || !oPermission.IsAdmin)
                return;

            foreach (UltraGridRow oRow in this.grdRoles.Rows)
            {
                // Rows the browser did not mark have a null KPIMode and are skipped.
                if (oRow.Cells.FromKey("KPIMode").Value != null)
                {
                    sRoleName = oRow.Cells.FromKey("RoleName").Value.ToString();
                    sMode = oRow.Cells.FromKey("KPIMode").Value.ToString();
                    sRoleID = oRow.Cells.FromKey("KPIID").Value.ToString();
                    switch (sMode)
                    {
                        // A and U share one path, and KPIID, not the mode, decides between create
                        // and update. For example, a row with KPIMode "U" and KPIID "0" is still
                        // created.
                        case "A":
                        case "U":
                            sDescr = oRow.Cells.FromKey("Description").Value.ToString();
                            // Each row gets its own new Permission, and each checked cell turns
                            // its flag on; a null cell converts to false. This replaces the local
                            // admin Permission but leaves Session["Perm"] as it was.
                            oPermission = new Permission();
                            if (Convert.ToBoolean(oRow.Cells.FromKey("AddLabel").Value)) oPermission.AddLabel = true;
                            if (Convert.ToBoolean(oRow.Cells.FromKey("AddCustomer").Value)) oPermission.AddCustomer = true;
                            if (Convert.ToBoolean(oRow.Cells.FromKey("AddProduct").Value)) oPermission.AddProduct = true;
                            if (Convert.ToBoolean(oRow.Cells.FromKey("LPSStatus").Value)) oPermission.LPSStatus = true;
                            if (Convert.ToBoolean(oRow.Cells.FromKey("Printing").Value)) oPermission.Printing = true;
                            if (Convert.ToBoolean(oRow.Cells.FromKey("UpdateCustomer").Value)) oPermission.UpdateCustomer = true;
                            if (Convert.ToBoolean(oRow.Cells.FromKey("UpdateLabel").Value)) oPermission.UpdateLabel = true;
                            if (Convert.ToBoolean(oRow.Cells.FromKey("UpdateProduct").Value)) oPermission.UpdateProduct = true;

                            if (sRoleID.Equals("0"))
                            {
                                // KPIID "0" marks a row with no stored role yet.
                                DBSecurity.CreateNewRole(sRoleName, sDescr, oPermission);
                                // The log entry carries the name, the description and the mask
                                // from GetMaskPermission, under the "LOFT" tag.
                                LogManager.Log(MessageLogType.Role, "NewRole:" + sRoleName + ":" + sDescr + ":" + oPermission.GetMaskPermission().ToString(), "LOFT");
                            }
                            else
                            {
                                // The existing role is addressed by sRoleName; KPIID only chose
                                // this branch.
                                DBSecurity.UpdateRole(sRoleName, sDescr, oPermission);
                                LogManager.Log(MessageLogType.Role, "UpdateRole:" + sRoleName + ":" + sDescr + ":" + oPermission.GetMaskPermission().ToString(), "LOFT");
                            }

                            break;
                        case "D":
                            // A row with KPIID "0" has no stored role to remove, so its delete
                            // mark is ignored. Modes other than A, U and D fall through the switch
                            // untouched.
                            if (sRoleID != "0")
                            {
                                DBSecurity.DeleteRole(sRoleName);
                                LogManager.Log(MessageLogType.Role, "Delete:" + sRoleName, "LOFT");
                            }
                            break;
                    }
                }
            }

            // Reloads the grid from the database so it shows the saved state.
            LoadRecordSet() ;
        }

        /// <summary>
        /// Shows the site and user name, and locks role editing for non-admins. It applies menu
        /// visibility and captions from appSettings, then hands the Permission, possibly null, to
        /// AdminMenu1.
        /// </summary>
        private void SecuritySettings()
        {
            Permission oPerm = (Permission) Session["Perm"];

            if (oPerm == null)
                oPerm = GetPermissions();
            
            if (oPerm != null)
            {

                this.lblUser.Text = Session["siteID"]+ " / " + oPerm.Username;

                if (!oPerm.IsAdmin)
                {
                    // Non-admins lose the grid's first column and the Add, Edit and Save buttons.
                    this.grdRoles.DisplayLayout.Bands[0].Columns[0].Hidden = true;
                    this.cmdAdd.Enabled = false;
                    this.cmdEdit.Enabled = false;
                    this.cmdSave.Enabled = false;
                }
            }
            bool MyVisibility;
            // OtherLabel and Label must parse as booleans, such as " true ". Any other text makes
            // Boolean.Parse throw FormatException.
            MyVisibility = System.Boolean.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("OtherLabel").Trim().ToUpper());
            this.InternalLabel.Visible = MyVisibility;

            MyVisibility = System.Boolean.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("Label").Trim().ToUpper());
            this.Label.Visible = MyVisibility;

            this.Admin.Text = System.Configuration.ConfigurationSettings.AppSettings.Get("AdminMenu").Trim();
            this.Label.Text = System.Configuration.ConfigurationSettings.AppSettings.Get("LabelMenu").Trim();

            AdminMenu1.PermissionSettings = oPerm;        
        }

        /// <summary>
        /// Builds a Permission from only the first role on the CustomIdentity and adds the login
        /// name and full name. It caches the result in Session["Perm"], so later calls read it from
        /// there. It returns null when User is not a CustomPrincipal.
        /// </summary>
        private Permission GetPermissions()
        {
            Permission oPermission = null;
            CustomPrincipal objPrincipal = User as CustomPrincipal;

            if (objPrincipal != null)
            {
                CustomIdentity objCustomIdentity = objPrincipal.Identity as CustomIdentity;
                oPermission = DBSecurity.GetRolePermission(objCustomIdentity.Roles[0]);
                oPermission.UserID = objCustomIdentity.Name;
                oPermission.Username = objCustomIdentity.FirstName + " " + objCustomIdentity.LastName;
                Session.Add("Perm", oPermission);
            }            

            return oPermission;
        }

	}
}
