using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI.UltraWebGrid.ExcelExport;

namespace LabelAssist.UserControls
{
	/// <summary>
	///		Summary description for LabelMenu.
	/// </summary>
	public class LabelMenu : System.Web.UI.UserControl
	{
		#region WebControl
		protected System.Web.UI.WebControls.HyperLink HyperLink5;
		protected System.Web.UI.WebControls.HyperLink HyperLink7;
		
		#endregion 
		#region EventHandler
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#endregion

		#region Web Form Designer generated code

		protected override void OnInit(EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region "Properties"
		/// <summary>
		/// Property to Set User Security  settings
		/// </summary>
		public Permission PermissionSettings
		{
			// Same write-only contract as AdminMenu.PermissionSettings. The value goes to
			// SecuritySettings and is not stored.
			set
			{
				SecuritySettings(value);
			}
		}
		#endregion

		#region "Private Function"
		/// <summary>
		/// Security functions
		/// </summary>
		private void SecuritySettings(Permission perm)
		{
		}
		#endregion

	}
}
