/*
 * Shows the user list in an Infragistics grid and, on Save, applies the edit mode marked on each
 * grid row to the user store. Page_Load attaches client script to the Add, Clear and Save buttons.
 * It binds the grid from DBUser only on the first request, so postbacks keep the grid's rows
 * through view state. The Save click walks the grid rows: rows marked "U" go to DBUser.UpdateUser,
 * rows marked "D" go to DBUser.DeleteUser, and rows marked "A" only write a marker into the
 * response. The grid is not rebound after saving.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace LabelAssist
{
	/// <summary>
	/// Summary description for Users_Old.
	/// </summary>
	public class Users_Old : System.Web.UI.Page
	{
		/// <summary>
		/// ASP.NET raises Load before control click events, so on a postback this runs before
		/// cmdSave_Click while the grid still holds the submitted rows.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			Page.RegisterOnSubmitStatement("OnSubmit", "return fn_ValidateScreen();");
			
			// Each client handler's return value decides whether the click goes on. Save instead
			// stores 'Save' in a client global before the form's onsubmit check runs.
			cmdAdd.Attributes.Add("onClick","return fn_AddRow();");
			cmdClear.Attributes.Add("onclick","return fn_ClearScr();");
			cmdSave.Attributes.Add("OnClick","glbCtrlClicked='Save'; ");

			grdUser.EnableViewState=true;

			// Binding only on the first request keeps a postback from replacing the grid's edited
			// rows before the click handler reads them.
			if (!IsPostBack)
			{
				LoadRecordSet();
			}
		}

		#region POP_REVIEW_gotoSubscriptionterms web template specific code
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Save and Load handlers are attached
		/// before the page raises those events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		protected AlreRia.Portals.Framework.RegionProvider regionProvider1;

		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.regionProvider1 = new AlreRia.Portals.Framework.RegionProvider(this.components);
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			this.regionProvider1.DefaultRegion = AlreRia.Portals.Framework.PortalRegion.AuxiliaryContent;
			this.regionProvider1.HostingPage = this;
			this.regionProvider1.RegionTemplatePath = "Templates/AdminMenuTemplate.ascx";
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#endregion

		protected System.Web.UI.WebControls.Label lblQuantity;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label lblDescr;
		protected System.Web.UI.WebControls.Button cmdSave;
		protected System.Web.UI.WebControls.Button cmdClear;
		protected System.Web.UI.WebControls.Button cmdAdd;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtUserID;
		protected System.Web.UI.WebControls.TextBox txtLname;
		protected System.Web.UI.WebControls.TextBox txtFname;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox txtPwd;
		protected System.Web.UI.WebControls.CheckBox cbApproved;

		/// <summary>
		/// Replaces the grid's data source with the full DataSet from DBUser.DS_GetUsers and binds
		/// it.
		/// </summary>
		private void LoadRecordSet()
		{
			DataSet dsResultSet = null;
			dsResultSet = DBUser.DS_GetUsers();
			grdUser.DataSource = dsResultSet;
			grdUser.DataBind();
		}


		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			string strTest = System.Convert.ToString(Session["Test"]);
			string strKPIMode;
			string strKPIID;
	
			string strUserName;
			string strFName;
			string strLName;
			string strOccupation;
			string strPwd;
			string strEmail;
			bool bApproved;


			// Rows with no KPIMode value are skipped. For the others, every cell read below must
			// hold a value, and Approved must read as True or False in any letter case, or
			// Convert.ToBoolean throws FormatException.
			foreach (Infragistics.WebUI.UltraWebGrid.UltraGridRow gridRow in grdUser.Rows) 
			{ 
				if (gridRow.Cells.FromKey("KPIMode").Value != null)
				{
					strUserName = gridRow.Cells.FromKey("UserName").Value.ToString();
					strFName = gridRow.Cells.FromKey("FirstName").Value.ToString();
					strLName = gridRow.Cells.FromKey("LastName").Value.ToString();
					strOccupation = gridRow.Cells.FromKey("Occupation").Value.ToString();
					strPwd = gridRow.Cells.FromKey("Password").Value.ToString();
					strEmail = gridRow.Cells.FromKey("Email").Value.ToString();
					bApproved = System.Convert.ToBoolean(gridRow.Cells.FromKey("Approved").Value.ToString());

					strKPIMode =gridRow.Cells.FromKey("KPIMode").Value.ToString();
					strKPIID = string.Empty;
				
					// Values other than "A", "U" and "D" fall through the switch and change
					// nothing.
					switch (strKPIMode)
					{
						case "A":
							Response.Write("<BR> <<< ADD >>>");
							break;
						case "U":
							UpdateUser(strUserName,strFName,strLName,strOccupation,strPwd,strEmail,bApproved);
							break;
						case "D":
							DeleteUser(strUserName);
							break;
					}
				}
			}
		}


		/// <summary>
		/// Passes the seven row values to DBUser.UpdateUser in the same order.
		/// </summary>
		private void UpdateUser(string sUserName, string sFName, string sLName, string sOccupation, 
										string sPwd, string sEmail, bool bApproved)
		{
			DBUser.UpdateUser( sUserName,  sFName,  sLName,  sOccupation, 
									sPwd,  sEmail,  bApproved);
		}

		private void DeleteUser(string sUserName)
		{
			DBUser.DeleteUser(sUserName);
		}

		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtOccupation;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid grdUser;

		private void grdUser_UpdateRowBatch(object sender, Infragistics.WebUI.UltraWebGrid.RowEventArgs e)
		{
		}
	}
}
