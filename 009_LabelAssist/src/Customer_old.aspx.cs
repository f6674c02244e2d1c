/*
 * Shows every customer in an Infragistics grid and echoes pending grid edits back when the user
 * saves. Page_Load wires the client-side submit check and button scripts on each request, but
 * fills grdCustomer only on the first request, so postbacks keep the rows the user edited.
 * cmdSave_Click then walks those rows and writes one summary line for each row whose KPIMode cell
 * is set.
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
	/// Summary description for Customer_old.
	/// </summary>
	public class Customer_old : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			Page.RegisterOnSubmitStatement("OnSubmit", "return fn_ValidateScreen();");
			
			cmdAdd.Attributes.Add("onClick","return fn_AddRow();");
			cmdClear.Attributes.Add("onclick","return fn_ClearScr();");
			cmdSave.Attributes.Add("OnClick","glbCtrlClicked='Save'; ");


			// Binding only on the first request keeps the user's changed rows, which cmdSave_Click
			// reads on the save postback.
			if (!IsPostBack)
			{
				DataSet dsCustomers = null;
				dsCustomers = DBCustomer.DS_GetAllCustomer();
				if (dsCustomers != null)
				{
					grdCustomer.DataSource=dsCustomers;
					grdCustomer.DataBind();
				}
			}
		}

		#region POP_REVIEW_Producs_SpecificConfig web template specific code
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		protected AlreRia.Portals.Framework.RegionProvider regionProvider1;
		protected System.Web.UI.WebControls.Label lblDescr;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Button cmdSave;
		protected System.Web.UI.WebControls.Button Button1;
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

		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			string strName;
			string strDescr;
			string strKPIMode;
			string strKPIID;

			// Rows whose KPIMode cell is null are skipped. For marked rows, the Name and
			// Description cells must hold values, since ToString is called on them directly.
			foreach (Infragistics.WebUI.UltraWebGrid.UltraGridRow gridRow in grdCustomer.Rows) 
			{ 
				if (gridRow.Cells.FromKey("KPIMode").Value != null)
				{
					strName = gridRow.Cells.FromKey("Name").Value.ToString();
					strDescr = gridRow.Cells.FromKey("Description").Value.ToString();
					strKPIMode = gridRow.Cells.FromKey("KPIMode").Value.ToString();
					strKPIID = string.Empty;
					// Only "U" and "D" read the KPIID cell. Any other mode writes no header and
					// leaves Key empty, but the summary line is still written. For example, a "U"
					// row with KPIID 7 writes the UPDATE header, then a line ending in ",Key:7".
					switch (strKPIMode)
					{
						case "A":
							Response.Write("<BR> <<< ADD >>>");
							break;
						case "U":
							strKPIID = gridRow.Cells.FromKey("KPIID").Value.ToString();
							Response.Write("<BR> <<< UPDATE >>>");
							break;
						case "D":
							strKPIID = gridRow.Cells.FromKey("KPIID").Value.ToString();
							Response.Write("<BR> <<< DELETE >>>");
							break;
					}
					Response.Write("<BR> >>>>Name:" + HttpUtility.HtmlEncode(strName) + ",Descr:" + HttpUtility.HtmlEncode(strDescr) + ",Mode:" + HttpUtility.HtmlEncode(strKPIMode) +",Key:" + HttpUtility.HtmlEncode(strKPIID) +"</BR>");
				}
			}
		}

		protected System.Web.UI.WebControls.TextBox txCustomerID;
		protected System.Web.UI.WebControls.TextBox txName;
		protected System.Web.UI.WebControls.Button cmdAdd;
		protected System.Web.UI.WebControls.Button cmdClear;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid grdCustomer;

	}
}
