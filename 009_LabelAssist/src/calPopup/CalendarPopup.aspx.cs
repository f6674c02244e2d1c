/*
 * Code-behind for a date-picker popup page. On first load it reads a "month,year" pair from the
 * Curr query string and selects and shows the first of that month, or today's date if either part
 * is blank. Every request then copies the selected date and the FormName, CtrlMM and CtrlYY query
 * values into public fields. Picking a day also fills the month and year fields.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace calPopup
{
	public class cal : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputButton btnReturnDate;
		protected System.Web.UI.HtmlControls.HtmlInputButton btnCloseWindow;
		public string  strFormName;
		public string strCtrlMM;
		public string strCtrlYY;
		protected System.Web.UI.WebControls.Calendar myCalendar;
		public string strSelectedDate;
		public string strSelectedMM;
		public string strSelectedYY; 

		private void Page_Load(object sender, System.EventArgs e)
		{
       
			// Each button runs a client-side script function on click instead of posting back to
			// the server.
			btnReturnDate.Attributes.Add("onClick", "return ReturnDate();" );
			btnCloseWindow.Attributes.Add("onClick", "return Close();" );
                
			if (!IsPostBack)        
			{		
				myCalendar.SelectedDate = DateTime.Now;				
				string CurrDate = Request.QueryString["Curr"] ;
				string theDate = CurrDate ;
				string[] splitDate =theDate.Split(',');
				DateTime ctrlDate = DateTime.Today;
				if (splitDate[0].Trim().Length>0 && splitDate[1].Trim().Length>0)
				{
					// For example, "3,2024" becomes "3/01/2024". Parse uses the current culture,
					// so a month-first culture reads it as 1 March 2024.
					string formatDate = splitDate[0] + "/01/" + splitDate[1];
					ctrlDate = DateTime.Parse(formatDate);
				}
				myCalendar.SelectedDate = ctrlDate;
				myCalendar.VisibleDate = ctrlDate;
			}
			// Per request: each popup keeps its own form, boxes and date across its post-backs.
			strSelectedDate = myCalendar.SelectedDate.ToString("dd/MM/yyyy");                                                
			strFormName = Request.QueryString["FormName"];
			strCtrlMM = Request.QueryString["CtrlMM"];
			strCtrlYY = Request.QueryString["CtrlYY"];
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
			this.myCalendar.SelectionChanged += new System.EventHandler(this.myCalendar_SelectionChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void myCalendar_SelectionChanged(object sender, System.EventArgs e)
		{
			// Load runs before this handler on a post-back, so this overwrites the value set in
			// Page_Load. The month and year fields stay null on requests with no selection change.
			strSelectedDate = myCalendar.SelectedDate.ToString("dd/MM/yyyy");                                
			string[] s = strSelectedDate.Split('/');                                
			// For example, 05/03/2024 gives month "03" and year "2024".
			strSelectedMM = s[1];
			strSelectedYY = s[2];
		}
	}
}
