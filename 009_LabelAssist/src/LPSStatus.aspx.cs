using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LPSHandler;
using System.Web.Security;
using Infragistics.WebUI.UltraWebGrid;

namespace LabelAssist
{
	/// <summary>
	/// Shows the LPS connection and printer state for the site held in session, and lets users with
	/// printing rights change the site's printer.
	/// </summary>
	public class LPSStatus : System.Web.UI.Page
	{
		#region "Form Controls"

		protected System.Web.UI.WebControls.HyperLink Logout;
		protected System.Web.UI.WebControls.HyperLink Admin;
		protected System.Web.UI.WebControls.HyperLink Label;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox txLoggedIn;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox txLabelDtd;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txCurrentServer;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txPrinterName;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox txLayoutPath;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txPort;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txServer;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Image AlreRiaLogo;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.WebControls.DropDownList ddPrinterList;
		protected System.Web.UI.WebControls.Button cmdSave;
		protected System.Web.UI.WebControls.TextBox txtLabelPath;
		protected System.Web.UI.WebControls.HyperLink InternalLabel;
		protected System.Web.UI.WebControls.HyperLink Help;
		#endregion

		#region "Protected Variables"

		protected LPSHandler.LlmClientHandler lc=null;
		private string siteid=string.Empty;
		#endregion


		#region "Page Load & Init Events"

		private void Page_Load(object sender, System.EventArgs e)
		{
			#region "User Check"
			// A null userName means no login or an expired session. Server.Transfer ends the
			// request, so the rest of this method does not run.
			if(((string)Session["userName"]==null) )
			{
				string bFlag="0";
				Server.Transfer("TimeOut.aspx?bFlag="+bFlag);
			}
			else
			{
				string strLogo=string.Empty;
				siteid = Session["siteID"].ToString();
				// Site "Kali" uses a fixed image. Any other site id maps to "<siteid>.jpg" under
				// ~/Images.
				if(siteid.Equals("Kali"))
					strLogo="ci_gradient.gif";
				else
					strLogo=Session["siteID"]+".jpg";
				AlreRiaLogo.ImageUrl="~/Images/"+strLogo ;
				// Cleared on every request, so lblStatus only shows LPS errors raised during this
				// request.
				lblStatus.Text=" ";
			}
			#endregion
			// Data is loaded on the first request only. Postbacks rely on view state, and
			// cmdSave_Click reloads after a change.
			if(!this.IsPostBack)
			{
				LoadDataSet();
				//SetSecuritySettings for user on page load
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#endregion

		/// <summary>
		/// Nothing is filled unless both the session handler and the site config exist. Login to
		/// LPS happens lazily here, before the printer list is read from the server.
		/// </summary>
		private void LoadDataSet()
		{
			//Get LPSHandler from session
			this.lc=(LlmClientHandler)Session["LPSHandler"];

			if(lc != null)
			{
				// Registers a delegate bound to this page instance on every load, so events from
				// the handler write to this page's lblStatus.
				lc.RegisterLPSEventHandler(new LPSHandler.LPSClient.LPSEventHandler(this.OnLPSEvent));
			}


			//Get config info of the selected site
			ConfigInfo cf=null;
			// Global.hascollection is shared by all sessions. The ConfigInfo taken from it is a
			// reference, so edits to it apply to every user of the same site.
			cf =(ConfigInfo) Global.hascollection[siteid];

			if(cf !=null && lc != null)
			{
				//Login to LPS 
				if(!lc.LoggedIn)
					lc.LoginToLPS(cf.LPSServerIP, Int32.Parse(cf.LPSServerPort));
				//Display List of printers
				ListPrinters();

				//Resolve Object Dataset
				this.txServer.Text=cf.LPSServerIP;
				this.txLayoutPath.Text=cf.LayoutPath;
				this.txPort.Text=cf.LPSServerPort;
				this.txtLabelPath.Text=cf.LabelsPath;

				
				string strName = String.Empty;
				string strAlias = String.Empty;
				string strPort = String.Empty;
				
				//Get printer name based on the number assigned
				lc.GetPrinterByNumber(Int32.Parse(cf.PrinterNumber), ref strName, ref strAlias, ref strPort);
				// For example, name "P1", port "9100" and alias "A" gives "P1 Port:9100 Alias:A".
				this.txPrinterName.Text=strName+" Port:"+strPort+" Alias:"+strAlias;


                DisplayQuavifenDetails();
			}
			


		}
		/// <summary>
		/// A null permission does not block the save. Only a permission with Printing set to false
		/// returns early.
		/// </summary>
		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			
			
			//Only users with printing rights may change the printer
			Permission perm = (Permission)Session["Perm"];
			if(perm == null)
				perm=this.GetPermissions();
			if(perm != null && !perm.Printing)
				return;

			// The number is the text before " - " in the dropdown item. For example, "3 - Zebra"
			// gives "3". It is written to the shared config, then LoadDataSet refreshes the
			// fields.
			ConfigInfo cf=null;

			//Get selected site info from hashcollection
			cf =(ConfigInfo) Global.hascollection[siteid];

			//Get Selected printer Info from the dropdown list
			string strSelPrinter= this.ddPrinterList.SelectedItem.Text;

			//Parse number from the text and set it in the current config info object
			cf.PrinterNumber=strSelPrinter.Substring(0,strSelPrinter.IndexOf(" - ",0));

			//Reload
			LoadDataSet();
		}
				
		#region "Helper methods"
		private void DisplayQuavifenDetails()
		{
			this.txCurrentServer.Text=this.lc.CurrentServer;
			this.txLabelDtd.Text=this.lc.LabelDtd;
			this.txLoggedIn.Text=this.lc.LoggedIn.ToString();
		}
		/// <summary>
		/// Returns 1 when the list was fetched and 0 otherwise. The dropdown is cleared in both
		/// cases, so a failure leaves it empty. Items use the "Number - Name" form that
		/// cmdSave_Click splits.
		/// </summary>
		public int ListPrinters()
		{
			ArrayList printerList=null; 
			bool bFlag = lc.GetPrinterList(out printerList);
			this.ddPrinterList.Items.Clear();
			if(bFlag)
			{
				
				foreach(Object obj in printerList)
				{
					PrinterInfo pr=(PrinterInfo)obj;
					this.ddPrinterList.Items.Add(pr.Number+" - "+pr.Name);
				}
				return 1;
			}
			else
				return 0;
		
		}		

		private void SecuritySettings()
		{
			//Check for user preferences on Session object
			Permission perm = (Permission)Session["Perm"];
			if(perm == null)
				perm=this.GetPermissions();
			
			if(perm!=null)
			{
				this.lblUser.Text=Session["siteID"] + " / "+perm.Username;
				//Sales guy doesn't have the right to change the printer
				this.cmdSave.Enabled=perm.Printing;
			}
			//Hide Label link if web.config is set toFalse
			bool otherlbl=bool.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("OtherLabel").Trim().ToUpper());
			// appSettings must hold OtherLabel, Label, AdminMenu and LabelMenu, with true or false
			// for the first two. A missing key throws at Trim.
			this.InternalLabel.Visible=otherlbl;
			otherlbl=bool.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("Label").Trim().ToUpper());
			this.Label.Visible=otherlbl;
			
			this.Admin.Text = System.Configuration.ConfigurationSettings.AppSettings.Get("AdminMenu").Trim();
			this.Label.Text=System.Configuration.ConfigurationSettings.AppSettings.Get("LabelMenu").Trim();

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
		#endregion
		#region "Delegates"
		
		private void OnLPSEvent(object sender, LPSEventArgs e)
		{
			this.lblStatus.Text="ERROR !!! " + e.Type.ToString()+":"+e.StrMessage;
		}
		#endregion

		private void DataList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

	}
}
