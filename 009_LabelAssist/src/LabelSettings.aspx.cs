/*
 * Creates an LPS handler, logs in to a local server, and lists its labels and printers. It stores
 * the handler in session under "LPSHandler", where DynamicLabel reads it, then logs out. Picking a
 * label logs in again if needed, loads that label file, lists its field names, and logs out once
 * more.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace LabelAssist
{
	/// <summary>
	/// Summary description for LabelSettings.
	/// </summary>
	public class LabelSettings : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.ListBox ListBoxLabels;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ListBox ListBoxPrinters;
		protected System.Web.UI.WebControls.ListBox ListBoxFields;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label LabelStatus;

		/// <summary>
		/// Created on the first request; on postbacks it is read back from the session.
		/// </summary>
		LPSHandler.LlmClientHandler lc= null;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (!IsPostBack)
			{
				Initilize();
				ListLabels();
				ListPrinters();
				// Stored before the logout so later pages reuse this object; DynamicLabel logs in
				// again when LoggedIn is false.
				Session.Add("LPSHandler", lc);

				lc.LogoutOfLPS();
			}
			else
				lc = (LPSHandler.LlmClientHandler)Session["LPSHandler"]; 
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
			this.ListBoxLabels.SelectedIndexChanged += new System.EventHandler(this.ListBoxLabels_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Initilize()
		{
			if(lc == null)
				lc = new LPSHandler.LlmClientHandler( new LPSHandler.LPSClient.LPSEventHandler(OnLPSEvent) );

			LOGIN();
		}
			
		private void OnLPSEvent(object sender, LPSHandler.LPSEventArgs e)
		{
			LabelStatus.Text = e.Type.ToString() + ":" + e.StrMessage;
		}
		
		private int ListLabels()
		{
			string[] list = lc.GetLabelList("");

			// An empty list leaves the list box with no items.
			if(list.Length > 0)
			{
				ListBoxLabels.DataSource = list;
				ListBoxLabels.DataBind();
				ListBoxLabels.SelectedIndex=0;
				return 1;
			}
			else
			{
				ListBoxLabels.DataSource =null;
				return 0;
			}
		}
		
		public int ListPrinters()
		{
			ArrayList plist = null;

			if(lc.GetPrinterList(out plist)) 
			{
				string item=null;
				foreach( object o in plist) 
				{ 
					LPSHandler.PrinterInfo pi = (LPSHandler.PrinterInfo)o;
					// Each printer shows as its name plus its number, e.g. "Label1, Printer # 3".
					item = pi.Name + ", Printer # " + pi.Number.ToString(); 
					ListBoxPrinters.Items.Add(item);
				}

				ListBoxPrinters.Enabled=true;

				return 1;
			}
			else
			{
				ListBoxPrinters.Items.Clear();
				return 0;
			}
		}
		
		private bool LOGIN()
		{
			bool ret=false;

			if(lc!= null)
				ret=lc.LoginToLPS("localhost",2723);

			return ret;
		}
		
		private void GetLabel()
		{
			string[] list=null;
			bool ret=false;
			if(!lc.LoggedIn)
				LOGIN();

			if(lc.LoggedIn)
			{
				
				// The file path is a fixed folder, the selected label's text, and ".lwl".
				ret = lc.SetLabel(@"d:\Quavifen Labeling\LABELS\" + ListBoxLabels.SelectedItem.ToString().Trim() + ".lwl");
				if(ret)
					list = lc.GetFieldNames();

				ListBoxFields.Items.Clear();

				if(list!= null && list.Length >0)
				{
					string[] strLabelFields = lc.GetFieldNames();
					ListBoxFields.DataSource = strLabelFields;
					ListBoxFields.DataBind();
				}
			
				// Logging out after each lookup means the next selection logs in again through
				// LOGIN.
				lc.LogoutOfLPS(); 
			}

		}
		private void ListBoxLabels_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetLabel();
		
		}
	}
}
