/*
 * Shows a print form for one product label and sends jobs through the LlmClientHandler in session,
 * always using the ConfigInfo stored under the key "Kali" in Global.hascollection. Page_Load
 * checks the session user, logs in to the LPS server when needed, opens the configured label and
 * loads its field names for this request. On the first request it also fills description, NDC and
 * quantity from the query string and sets the default expiry and label count. Print copies form
 * values into label fields and prints on the configured printer, using the typed count or one copy
 * for a sample.
 */
namespace LabelAssist
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using LPSHandler;
	

	/// <summary>
	/// Summary description for PrintLabel.
	/// </summary>
	public class PrintLabel_old : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblQty;
		protected System.Web.UI.WebControls.Label lblDescription;
		protected System.Web.UI.WebControls.Label lblNDC;
		protected System.Web.UI.WebControls.Button cmdPrint;
		protected System.Web.UI.WebControls.Button cmdClose;
		protected LlmClientHandler lc = null;
		protected ConfigInfo cInfo = null;
		/// <summary>
		/// Label field names loaded in Page_Load; Print sends nothing while this is null or empty.
		/// </summary>
		protected string[] strLabelList = null;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox txtExpYYY;
		protected System.Web.UI.WebControls.TextBox txtNoLabels;
		protected System.Web.UI.WebControls.TextBox txtExpMM;
		protected System.Web.UI.WebControls.TextBox txtLotNo;
		protected System.Web.UI.WebControls.TextBox txtStartShipper;
		protected Infragistics.WebUI.WebSchedule.WebCalendar WebCalendar1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button cmdPrintSample;
		protected System.Web.UI.WebControls.Label Label3;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Without a user name in session, the request goes to TimeOut.aspx with bFlag=0 and
            // the setup below is skipped.
            if ((string)(Session["userName"]) == null)
            {
                string sFlag = "0";
                Server.Transfer("TimeOut.aspx?bFlag=" + sFlag);

            }
            else
            {
                this.Page.RegisterOnSubmitStatement("OnSubmit", "return fn_ValidateScreen();");
                // Both print buttons set glbCtrlClicked to 'Print' before the fn_ValidateScreen
                // submit check runs.
                cmdPrint.Attributes.Add("OnClick", "glbCtrlClicked='Print'; ");
                cmdPrintSample.Attributes.Add("OnClick", "glbCtrlClicked='Print'; ");
                cmdClose.Attributes.Add("onclick", "return CloseWindow();");
                lc = (LlmClientHandler)Session["LPSHandler"];
                if (lc != null)
                {
                    lc.RegisterLPSEventHandler(new LPSClient.LPSEventHandler(OnLPSEvent));
                    // Reads the "Kali" entry whatever site the session belongs to.
                    cInfo = (ConfigInfo)Global.hascollection["Kali"];
                    DateTime dt;
                    if (!IsPostBack)
                    {
                        lblDescription.Text = HttpUtility.HtmlEncode(Request.Params["Descr"]);
                        lblNDC.Text = HttpUtility.HtmlEncode(Request.Params["NDC"]);
                        lblQty.Text = HttpUtility.HtmlEncode(Request.Params["Qty"]);

                        //Get Default Expiry Month and Year (Current Date+DefaultExpiry)
                        dt = DateTime.Today.AddMonths(cInfo.DefaultExpireDeltaMonths);
                        // Expiry defaults to today plus DefaultExpireDeltaMonths; e.g. a delta of
                        // 6 from month 9 gives month "3" of the next year.
                        txtExpYYY.Text = dt.Year.ToString();
                        txtExpMM.Text = dt.Month.ToString();
                        // The count box gets the raw Qty query value, so a plain submit prints the
                        // ordered quantity.
                        txtNoLabels.Text = Request.Params["Qty"];
                    }

                    //Login to Server again if the previous session is expired
                    if (!lc.LoggedIn)
                        lc.LoginToLPS(cInfo.LPSServerIP, int.Parse(cInfo.LPSServerPort));


                    //Open the Label
                    bool bRes = false;
                    // Reopened on every request, postbacks included. LabelsPath and LabelName are
                    // joined with no separator, and the printer number must parse as an integer.
                    bRes = lc.SetLabel(cInfo.LabelsPath + cInfo.LabelName.Trim());
                    // The printer always comes from config, since this form offers no printer
                    // choice.
                    lc.PrinterNumber = int.Parse(cInfo.PrinterNumber);
                    lc.Quantity = 1;
                    lc.Pages = 1;
                    lc.LabelDtd = cInfo.LabelDtd;
                    lc.StandardPrintJob = true;

                    //Get the Label FiledNames
                    if (bRes)
                        strLabelList = lc.GetFieldNames();
                }

                // Permissions are applied once, and view state keeps the button state afterwards.
                if (!IsPostBack)
                    SecuritySettings();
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
			this.cmdPrint.Click += new System.EventHandler(this.cmdPrint_Click);
			this.cmdPrintSample.Click += new System.EventHandler(this.cmdPrintSample_Click);
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Uses the Permission cached in session, or builds one. Non-admins get the print button
		/// enabled only if Printing is set; admins and a null Permission leave it unchanged.
		/// </summary>
		private void SecuritySettings()
		{
			Permission permission = (Permission)Session["Perm"];
			if (permission == null)
				permission = GetPermissions();
			if (permission != null)
			{
				if (!permission.IsAdmin)
				{
					//Enable Print for Operator Roles like LABASSIST_USER
					cmdPrint.Enabled = permission.Printing;
				}

			}
		}
		/// <summary>
		/// Builds the Permission from the identity's first role, adds user id and full name, and
		/// caches it in session under "Perm". Returns null when User is not a CustomPrincipal.
		/// </summary>
		private Permission GetPermissions()
		{
			Permission p = null;
			//Get user roles
			CustomPrincipal principal = User as CustomPrincipal;
			if (principal != null) 
			{
				CustomIdentity identity = principal.Identity as CustomIdentity;

				//Get the permission set of the user role
				p = DBSecurity.GetRolePermission(identity.Roles[0]);
				p.UserID = identity.Name;
				p.Username = identity.FirstName + " " + identity.LastName;
				Session.Add("Perm",p);
			}

			return p;
		}

		/// <summary>
		/// Logs in again if needed, then prints the typed count; int.Parse throws on a blank or
		/// non-numeric entry.
		/// </summary>
		private void cmdPrint_Click(object sender, System.EventArgs e)
		{
			if (lc!=null)
			{
				//Login to Server again if the previous session is expired
				if (!lc.LoggedIn)
					lc.LoginToLPS(cInfo.LPSServerIP, int.Parse(cInfo.LPSServerPort));

				Print(int.Parse(txtNoLabels.Text.Trim()));
			}
			else
				lblStatus.Text = "ERROR !!! - Cannot login to Quavifen server";

		}
		/// <summary>
		/// Shows the LPS event in lblStatus and writes its message to the event log.
		/// </summary>
		private void OnLPSEvent(object sender, LPSEventArgs e)
		{
			lblStatus.Text = "ERROR !!! " + e.Type + ":" + e.StrMessage;
			LogManager.WriteEventLog("ERROR !!! " + e.StrMessage, LogType.Error);
		}

		/// <summary>
		/// Only runs when the handler is logged in and the label has fields. Field names are
		/// matched case-sensitively, and fields with no case are left unchanged.
		/// </summary>
		private void Print(int iQty)
		{
			if ((lc.LoggedIn)&&(strLabelList!=null)&&(strLabelList.Length>0))
			{
				//Set data in the label filednames
				foreach( string strData in strLabelList )
				{
					switch(strData)
					{
						case "Description":
							lc.SetFieldData(strData, HttpUtility.HtmlDecode(lblDescription.Text));
							break;
						case "ndc":
							lc.SetFieldData(strData, HttpUtility.HtmlDecode(lblNDC.Text));
							break;
						case "quantity":
							lc.SetFieldData(strData, txtNoLabels.Text);
							break;
						case "lot":
							lc.SetFieldData(strData, txtLotNo.Text);
							break;
						case "shipper":
							lc.SetFieldData(strData, txtStartShipper.Text);
							break;
						case "xMonth":
							lc.SetFieldData(strData, txtExpMM.Text);
							break;
						case "xYear":
							lc.SetFieldData(strData, txtExpYYY.Text);
							break;
					}
				}
				int iLabels;
				// Replaces the quantity of 1 set in Page_Load, then sends the job with the
				// configured printer.
				lc.Quantity = iQty;
				iLabels = lc.PrintJob();
                LogManager.Log(MessageLogType.LabelPrint, "Printed:" + cInfo.LabelName + ":" + iQty.ToString(), "LOFT");
			}
		}

		/// <summary>
		/// Reached only if CloseWindow lets the postback through; the written script closes the
		/// window.
		/// </summary>
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.close();</script>");
		}

		/// <summary>
		/// Prints one label and logs it as a sample print.
		/// </summary>
		private void cmdPrintSample_Click(object sender, System.EventArgs e)
		{
			Print(1);
			// Runs after the sample is sent and rewrites the count in normalized form, e.g. " 012"
			// becomes "12"; a non-numeric count throws here.
			txtNoLabels.Text = int.Parse(txtNoLabels.Text.Trim()).ToString();
            LogManager.Log(MessageLogType.LabelPrint, "SampleLabelPrint:" + cInfo.LabelName, "LOFT");
		}
	}
}
