/*
 * Shows a print form for one product label and sends jobs through the LlmClientHandler kept in
 * session under "LPSHandler". Page_Load checks the session user, wires the client-side scripts,
 * reads this site's ConfigInfo from Global.hascollection, logs in to the LPS server when needed,
 * opens the configured label and caches its field names for this request. On the first request it
 * also fills description, NDC and quantity from the query string, defaults the expiry date, lists
 * printers and applies role permissions. The print buttons call Print, which copies form values
 * into matching label fields, takes the printer number from the chosen drop-down item and submits
 * the job.
 */
namespace LabelAssist
{
	using System;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Collections;
	using LPSHandler;
	

	/// <summary>
	/// Summary description for PrintLabel.
	/// </summary>
	public class PrintLabel : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblDescription;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblNDC;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblQty;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtLotNo;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtStartShipper;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtExpYYY;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox txtExpMM;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox txtNoLabels;
		protected System.Web.UI.WebControls.Button cmdPrintSample;
		protected System.Web.UI.WebControls.Button cmdPrint;
        protected System.Web.UI.WebControls.Button cmdClose;
        /// <summary>
        /// Field names of the opened label, set in Page_Load only when the session handler exists
        /// and the label opens; while null or empty, Print sends nothing.
        /// </summary>
        protected string[] strLabelList = null;
		protected ConfigInfo cInfo = null;
		protected LlmClientHandler lc = null;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.DropDownList ddPrinterList;
		protected System.Web.UI.WebControls.Label lblStatus;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.WebControls.Image Image1;
        /// <summary>
        /// Site key from Session["siteID"], used to pick this site's ConfigInfo entry.
        /// </summary>
        private string siteid = string.Empty;

		private void Page_Load(object sender, System.EventArgs e)
		{
            
            // A missing user name means there is no valid login in this session, so the request is
            // handed to TimeOut.aspx with bFlag=0 and the page setup in the else branch is
            // skipped.
            if ((string)(Session["userName"]) == null)
            {
                string sFlag = "0";
                Server.Transfer("TimeOut.aspx?bFlag=" + sFlag);

            }
            else{
                string backgroundimage = string.Empty;
                siteid = Session["siteID"].ToString();
                if (siteid.Equals(siteid))
                    backgroundimage = "ci_gradient.gif";
                else
                    backgroundimage = Session["siteID"] + ".jpg";
                
                // View state would otherwise keep the status from an earlier postback.
                lblStatus.Text = " ";
                // fn_ValidateScreen runs on every submit; the print buttons set
                // glbCtrlClicked='OK' in their click script, which runs before this check.
                this.Page.RegisterOnSubmitStatement("OnSubmit", "return fn_ValidateScreen();");
                cmdPrint.Attributes.Add("OnClick", "glbCtrlClicked='OK'; ");
                cmdPrintSample.Attributes.Add("OnClick", "glbCtrlClicked='OK'; ");
                // Passes the ids of the expiry month and year boxes to the client-side GetDate
                // script.
                ImageButton1.Attributes.Add("onClick", "javascript:GetDate( \"txtExpMM\",\"txtExpYYY\")");
                cmdClose.Attributes.Add("onclick", "return CloseWindow();");
                // The handler is registered for OnLPSEvent on every request, so errors raised
                // during this request reach this page instance's lblStatus.
                lc = (LlmClientHandler)Session["LPSHandler"];
                if (lc != null)
                {
                    lc.RegisterLPSEventHandler(new LPSClient.LPSEventHandler(OnLPSEvent));
                    // cInfo is only set inside this block, so Print and the click handlers depend
                    // on the handler having been found here.
                    cInfo = (ConfigInfo)Global.hascollection[siteid];
                    DateTime dt;
                    if (!IsPostBack)
                    {
                        // Query values are HTML-encoded for display; Print decodes Description and
                        // NDC again before sending them to the label.
                        lblDescription.Text = HttpUtility.HtmlEncode(Request.Params["Descr"]);
                        lblNDC.Text = HttpUtility.HtmlEncode(Request.Params["NDC"]);
                        lblQty.Text = HttpUtility.HtmlEncode(Request.Params["Qty"]);

                        //Get Default Expiry Month and Year (Current Date+DefaultExpiry)
                        dt = DateTime.Today.AddMonths(cInfo.DefaultExpireDeltaMonths);
                        // For example, with DefaultExpireDeltaMonths = 24 and a current month of
                        // 3, the boxes show the year two years on and month "3", without a leading
                        // zero.
                        txtExpYYY.Text = dt.Year.ToString();
                        txtExpMM.Text = dt.Month.ToString();
                        // The label count starts at 0 rather than the ordered quantity, so the
                        // user must enter how many to print.
                        txtNoLabels.Text = "0";
                    }

                    //Login to Server again if the previous session is expired
                    if (!lc.LoggedIn)
                        lc.LoginToLPS(cInfo.LPSServerIP, int.Parse(cInfo.LPSServerPort));
					
                    //Open the Label
                    bool bRes = false;
                    // The label is reopened and the job defaults are reset on every request,
                    // postbacks included. The path is LabelsPath joined directly to the trimmed
                    // LabelName, so LabelsPath must end with a separator, e.g. "labels\" +
                    // "box.lab".
                    bRes = lc.SetLabel(cInfo.LabelsPath + cInfo.LabelName.Trim());
                    lc.PrinterNumber = int.Parse(cInfo.PrinterNumber);
                    lc.Quantity = 1;
                    lc.Pages = 1;
                    lc.LabelDtd = cInfo.LabelDtd;
                    lc.StandardPrintJob = true;

                    //Get the Label FiledNames
                    if (bRes)
                        strLabelList = lc.GetFieldNames();
                }

                // ListPrinters needs the handler, so without one the printer list stays empty, but
                // permissions are still applied.
                if (!IsPostBack)
                {
                    if (lc != null)
                        ListPrinters();
				    SecuritySettings();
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
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			this.cmdPrint.Click += new System.EventHandler(this.cmdPrint_Click);
			this.cmdPrintSample.Click += new System.EventHandler(this.cmdPrintSample_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Uses the Permission cached in session, building it with GetPermissions on first use.
		/// Admins keep the print button as declared; other roles get it enabled only if Printing is
		/// set. With no Permission at all, nothing changes.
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
		/// Builds the Permission from the identity's first role, adds the user id and full name,
		/// and caches it in session under "Perm". Returns null when User is not a CustomPrincipal.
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
		/// Logs in again if needed, then prints the count typed in txtNoLabels; int.Parse throws on
		/// a blank or non-numeric count.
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
		/// Shows the LPS event type and message in lblStatus and writes the message to the event
		/// log.
		/// </summary>
		private void OnLPSEvent(object sender, LPSEventArgs e)
		{
			lblStatus.Text = "ERROR !!! " + e.Type + ":" + e.StrMessage;
            LogManager.WriteEventLog("ERROR !!! " + e.StrMessage, LogType.Error);
		}

		/// <summary>
		/// Each label field whose name matches a case below gets the related form value; other
		/// fields keep their contents. Matching is case-sensitive, e.g. "Description" but "ndc".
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
							// The quantity field gets the typed count even for a sample print,
							// where the job quantity is 1.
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
                // Printer items read "number - name" (see ListPrinters), so the text before the
                // first " - " is the printer number, e.g. "3 - Line A" gives "3".
                string sPrinter = ddPrinterList.SelectedItem.Text;
                cInfo.PrinterNumber = sPrinter.Substring(0, sPrinter.IndexOf(" - ", 0));
                lc.PrinterNumber = int.Parse(cInfo.PrinterNumber);
                // Set last, replacing the quantity of 1 set in Page_Load.
                lc.Quantity = iQty;
                int resultCode = lc.PrintJob();
                LogManager.Log(MessageLogType.LabelPrint, "Printed:" + cInfo.LabelName + ":" + iQty.ToString(), "LOFT");
			}
		}

		/// <summary>
		/// Only reached if the button's CloseWindow script lets the postback through; the written
		/// script closes the browser window.
		/// </summary>
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
            Response.Write("<script>window.close();</script>");
		}

		/// <summary>
		/// Prints one label with the current form values. Unlike cmdPrint, it does not log in again
		/// first.
		/// </summary>
		private void cmdPrintSample_Click(object sender, System.EventArgs e)
		{
            Print(1);
            LogManager.Log(MessageLogType.LabelPrint, "SampleLabelPrint:" + cInfo.LabelName, "LOFT");
		}
        /// <summary>
        /// Fills the printer drop-down with "number - name" items and selects the configured
        /// printer, or the first item if none matches. For example, printers 1, 4 and 7 with
        /// configured number 4 select index 1. Returns 1 on success, or 0 when the list cannot be
        /// fetched, which leaves the drop-down empty.
        /// </summary>
        public int ListPrinters()
        {
            ArrayList arrPrinters = null;
            bool bRes = lc.GetPrinterList(out arrPrinters);

            ddPrinterList.Items.Clear();
            if (bRes)
            {
                int iConfigPrinterIndex = 0;
                int i = -1;
                foreach (object o in arrPrinters)
                {
                    i += 1;
                    PrinterInfo p = (PrinterInfo)o;
                    ddPrinterList.Items.Add(p.Number + " - " + p.Name);
                    if (p.Number == int.Parse(cInfo.PrinterNumber))
                        iConfigPrinterIndex = i;
                }
                ddPrinterList.SelectedIndex = iConfigPrinterIndex;
                return 1;
            }
            else
            {
                return 0;
            }
        }
	}
}
