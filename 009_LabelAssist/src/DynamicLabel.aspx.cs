/*
 * Lets a signed-in user pick a department and category, edit that pair's internal labels in a
 * grid, and see text inputs for the fields of the matching label template. Page_Load checks the
 * session, sets the site logo, and attaches this request to the LPS handler kept in session. On
 * the first request it fills departments, then categories and labels, builds the field controls,
 * and applies permissions. Saving writes the grid's marked rows through DBLabel and reloads the
 * grid. Field controls come from the handler's field names, added to fields.xml, passed through an
 * XSLT, and parsed into phControls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;

using Infragistics.WebUI.UltraWebGrid;

namespace LabelAssist
{
	/// <summary>
	/// Summary description for DynamicLabel.
	/// </summary>
	public class DynamicLabel : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink HyperLink6;
		protected System.Web.UI.WebControls.HyperLink HyperLink7;
		protected System.Web.UI.WebControls.HyperLink Logout;
		protected System.Web.UI.WebControls.HyperLink Admin;
		protected System.Web.UI.WebControls.HyperLink Label;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddCustID;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button cmdAdd;
		protected System.Web.UI.WebControls.Button cmdSave;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid grdLLMEntry;
		protected System.Web.UI.WebControls.Button cmdEdit;
		protected System.Web.UI.WebControls.Button cmdUpdate;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.PlaceHolder phControls;
		protected System.Web.UI.WebControls.Button cmdPrint;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.WebControls.Image AlreRiaLogo;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DropDownList ddProdID;
		protected System.Web.UI.WebControls.DropDownList ddLabels;
		protected System.Web.UI.WebControls.TextBox txtFields;
		protected System.Web.UI.WebControls.Button cmdSearch;
		protected System.Web.UI.WebControls.HyperLink InternalLabel;
		protected System.Web.UI.WebControls.HyperLink Help;

		/// <summary>
		/// Read from the session on every request; it stays null when the session holds no handler,
		/// and then GetFields returns null and the field placeholder is cleared.
		/// </summary>
		LPSHandler.LlmClientHandler lc = null;
		/// <summary>
		/// Set from the session on each load; used for the logo file name and as the key into
		/// Global.hascollection.
		/// </summary>
		string siteid = String.Empty;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here

			if(((string) Session["userName"]) == null)
			{
				string bFlag = "0";
				// Server.Transfer ends the current response, so nothing below runs for a session
				// without a user name.
				Server.Transfer("TimeOut.aspx?bFlag="+bFlag);
			}
			else
			{
				var siteimage=String.Empty;

				siteid=Session["siteID"].ToString();

				// Only the site "Kali" uses the gradient image; any other site X gets
				// ~/Images/X.jpg.
				if(siteid.Equals("Kali"))
					siteimage = "ci_gradient.gif";
				else
					siteimage = Session["siteID"]+".jpg";
				AlreRiaLogo.ImageUrl ="~/Images/"+siteimage;

				// Cleared on each request so an error written by OnLPSEvent shows only for the
				// request that raised it.
				lblStatus.Text = " ";

				//get the LPS handler

				lc  = (LPSHandler.LlmClientHandler) Session["LPSHandler"];

				// Registered on every request because each postback has a new page instance, and
				// events must reach this instance's lblStatus.
				if(lc != null)
					lc.RegisterLPSEventHandler(new LPSHandler.LPSClient.LPSEventHandler(OnLPSEvent));

				//Register JavaScript for validation
				this.Page.RegisterOnSubmitStatement("OnSubmit", "return fn_ValidateScreen();");
				// Returning false from a client onclick cancels the postback; Save and Search only
				// set glbCtrlClicked and return nothing, so their postbacks go ahead.
				cmdAdd.Attributes.Add("onClick", "return fn_NewRow();");
				cmdEdit.Attributes.Add("onclick", "return fn_Disabled( false );");
				cmdUpdate.Attributes.Add("onClick", "return fn_AddRow();");
				cmdSave.Attributes.Add("OnClick","glbCtrlClicked='Save'; ");
				cmdSearch.Attributes.Add("OnClick","glbCtrlClicked='Save'; ");
				cmdPrint.Attributes.Add("OnClick", "return print();");
				// Order matters: LoadCategory reads the department selection, and CreateControls
				// reads the category and label selections. Later postbacks rebuild the field
				// controls only through LoadLabel.
				if(!IsPostBack)
				{
					LoadDepartment();
					LoadCategory();
					CreateControls();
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddCustID.SelectedIndexChanged += new System.EventHandler(this.ddCustID_SelectedIndexChanged);
			this.ddProdID.SelectedIndexChanged += new System.EventHandler(this.ddProdID_SelectedIndexChanged);
			this.cmdSearch.Click += new System.EventHandler(this.cmdSearch_Click);
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region Methods
		private void LoadDepartment()
		{
			string[] strDeptsArray = DBDepartment.GetDepartment();

			// With no departments the dropdown stays empty, so LoadCategory sees no SelectedItem
			// and does nothing.
			if(strDeptsArray!=null)
			{
				ddCustID.DataSource = strDeptsArray;
				ddCustID.DataBind();

				ddCustID.SelectedIndex = 0;
			}
		}

		private void LoadLabel()
		{
			DataSet ds = null;

			// Rebinding the grid replaces any unsaved edits, and CreateControls then rebuilds the
			// field inputs for the current category.
			ds = DBLabel.DS_GetInternalLabels(ddCustID.SelectedValue.Trim(), ddProdID.SelectedValue.Trim());

			grdLLMEntry.DataSource = ds;
			grdLLMEntry.DataBind();
			CreateControls();
		}

		private void LoadCategory()
		{
			if(ddCustID.SelectedItem != null)
			{
				// The lists are bound from string arrays, so each item's Text and Value are the
				// same string.
				string[] strCategories = DBCategory.GetCategoryForDepeartment(ddCustID.SelectedItem.Text.Trim(), true);

				if(strCategories!=null)
				{
					ddProdID.DataSource = strCategories;
					ddProdID.DataBind();

					ddProdID.SelectedIndex =0;

					// ddLabels must list labels in the same order as ddProdID lists categories,
					// because GetFields picks the label by the category's index.
					string[] strLabels = DBCategory.GetCategoryLabels(ddCustID.SelectedItem.Text.Trim(), true);
					ddLabels.DataSource = strLabels;
					ddLabels.DataBind();
					ddLabels.SelectedIndex=0;
				}
			}
		}

		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			string strCtrlType= Convert.ToString(Session["Test"]);

			// Only rows with a KPIMode value are acted on. "A" or "U" creates the row when KPIID
			// is "0" and otherwise updates it. For example, mode "U" with KPIID "17" calls
			// UpdateInternalLabel(dept, cat, values, 17). "D" deletes only rows that already have
			// an id, and any other mode is skipped.
			foreach (UltraGridRow row in grdLLMEntry.Rows)
			{
				if(row.Cells.FromKey("KPIMode").Value != null)
				{
					string strDept		= ddCustID.SelectedValue.Trim();
					string strCat		= ddProdID.SelectedValue.Trim();
					string strValues	= row.Cells.FromKey("Values").Value.ToString().Trim();
					string strKpiMode	= (string) row.Cells.FromKey("KPIMode").Value.ToString();
					string iComponentId	= (string) row.Cells.FromKey("KPIID").Value.ToString();

					switch(strKpiMode)
					{
						case "A":
						case "U":						
							if(iComponentId.Equals("0"))
							{
								DBLabel.CreateNewInternalLabel(strDept, strCat, strValues);
								LogManager.Log(MessageLogType.OtherLabel,"CreateNewInternalLabel:" + strDept + ":" + strCat + ":" + strValues ,"LOFT");
							}
							else
							{
								DBLabel.UpdateInternalLabel(strDept, strCat, strValues, Int32.Parse(iComponentId));
								LogManager.Log(MessageLogType.OtherLabel,"UpdateInternalLabel:" + strDept + ":" + strCat + ":" + strValues ,"LOFT");

							}

							break;
						case "D":
							if(iComponentId != "0")
							{
								DBLabel.DeleteInternalLabel(Int32.Parse(iComponentId));
								LogManager.Log(MessageLogType.OtherLabel, "DeleteInternalLabel:Key:" + iComponentId.ToString(),"LOFT");
							}

							break;
					}
				}
			}
			// Reloading shows what is now stored, including ids given to newly created rows, and
			// rebuilds the field controls.
			LoadLabel();
		}

		private void SecuritySettings()
		{
			Permission perm;
			// Permissions are cached in the session; GetPermissions fills the cache the first
			// time.
			perm = (Permission) Session["Perm"];
			if(perm == null)
				perm = GetPermissions();

			if(perm != null)
			{
				lblUser.Text = Session["siteID"] + " / " +perm.Username;

				// Non-admins do not see the grid's first column.
				if(!perm.IsAdmin)
					grdLLMEntry.DisplayLayout.Bands[0].Columns[0].Hidden=true;

				cmdAdd.Enabled = perm.AddLabel;
				cmdPrint.Enabled = perm.Printing;
				cmdSave.Enabled = perm.AddLabel;
				cmdEdit.Enabled = perm.UpdateLabel;
			}

			// The OtherLabel and Label settings must both be present and hold true or false;
			// bool.Parse ignores case.
			bool toShow = bool.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("OtherLabel").Trim().ToUpper());
			this.InternalLabel.Visible=toShow;

			toShow = bool.Parse(System.Configuration.ConfigurationSettings.AppSettings.Get("Label").Trim().ToUpper());
			this.Label.Visible=toShow;

			this.Admin.Text = System.Configuration.ConfigurationSettings.AppSettings.Get("AdminMenu").Trim();
			this.Label.Text = System.Configuration.ConfigurationSettings.AppSettings.Get("LabelMenu").Trim();
		}

		private Permission GetPermissions()
		{
			Permission p = null;
			// Global.Application_AuthenticateRequest replaces the user with a CustomPrincipal. Any
			// other principal leaves p null, and SecuritySettings then skips the permission block.
			CustomPrincipal cp =  User as CustomPrincipal;

			if( cp!= null )
			{
				CustomIdentity ci = cp.Identity as CustomIdentity;
				// Only the first role decides the permissions.
				p = DBSecurity.GetRolePermission(ci.Roles[0]);

				p.Username =  ci.FirstName+" "+ci.LastName;
				p.UserID = ci.Name;
				Session.Add("Perm",p);
			}

			return p;
		}

		#endregion

		private void ddCustID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Categories are refilled before the grid loads, because LoadLabel reads the new
			// category selection.
			LoadCategory();
			LoadLabel();
		}

		private void CreateControls()
		{
			XmlDocument xmlDocContinents = new XmlDocument();
			// fields.xml is loaded fresh on each call, so questions added by GetXMLDoc do not pile
			// up across requests.
			xmlDocContinents.Load(Server.MapPath("Dynamic\\fields.xml"));

			if(GetXMLDoc(xmlDocContinents))
			{
				XmlElement elem = xmlDocContinents.DocumentElement;
				XPathNavigator nav = elem.CreateNavigator();
				XslTransform trans = new XslTransform();
				trans.Load(Server.MapPath("Dynamic\\MakeControls.xslt"));
				StringWriter sw = new StringWriter();
				trans.Transform(nav, null, sw);
				string strControl = sw.ToString();
				// Removing this namespace declaration lets ParseControl read the asp: tags as
				// server controls.
				strControl = strControl.Replace("xmlns:asp=\"remove\"", "");
				Control control = this.Page.ParseControl(strControl);
				phControls.Controls.Add(control);
			}
			else
				phControls.Controls.Clear();
		}
		private bool GetXMLDoc(XmlDocument doc) 
		{ 
			string[] strLabelFields = GetFields();
			bool		ret = false;

			string strFieldNames = String.Empty;

			if(strLabelFields != null)
			{
				for(int i=0;i<strLabelFields.Length;i++)
				{
					// Each name is followed by a semicolon; for example, fields Name and Lot give
					// "Name;Lot;" in txtFields.
					strFieldNames = strFieldNames + strLabelFields[i] + ";";

					XmlElement elem = doc.CreateElement("question");
					CreateNewField(doc, strLabelFields[i]);
				}

				ret = true;
				txtFields.Text = strFieldNames;
			}

			return ret;
		}

		private void CreateNewField(XmlDocument xmlDocContinents, string name) 
		{ 
			XmlElement elem = xmlDocContinents.CreateElement("question"); 
			elem.SetAttribute("type", "text"); 
			elem.SetAttribute("name",name); 
			// The handler's maximum length for the field becomes the input's length attribute.
			elem.SetAttribute("length",lc.GetFieldMaxLen(name).ToString());
			xmlDocContinents.DocumentElement.AppendChild(elem); 
		} 

		private string[] GetFields()
		{
			string[] strLabelFields=null;

			if( lc != null )
			{
				// The site's settings come from the table Global builds at startup.
				ConfigInfo ci= (ConfigInfo)Global.hascollection[siteid];

				// Logs in with the site's configured server and port when the handler is not
				// logged in.
				if(!lc.LoggedIn)
					lc.LoginToLPS(ci.LPSServerIP,Int32.Parse(ci.LPSServerPort));

				bool bRet = false;

				if(ddProdID.SelectedIndex >=0)
				{
					// The label at the category's index is chosen, so the label path is LabelsPath
					// followed by that label's text.
					ddLabels.SelectedIndex = ddProdID.SelectedIndex;
					bRet = lc.SetLabel(ci.LabelsPath + ddLabels.SelectedItem.Text.Trim());
					lc.LabelDtd=ci.LabelDtd;
					lc.StandardPrintJob = true;

					if(bRet)
						strLabelFields = lc.GetFieldNames();
				}
			}

			return strLabelFields;
		}

		

		private void OnLPSEvent(object sender, LPSHandler.LPSEventArgs e)
		{
			// Any LPS event is shown as an error with its type and message.
			lblStatus.Text = "ERROR !!! " +e.Type +":" +e.StrMessage;
		}

		private void ddProdID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LoadLabel();
		}

		private void cmdSearch_Click(object sender, System.EventArgs e)
		{
			// Search reloads the grid and field controls exactly as a category change does.
			ddProdID_SelectedIndexChanged(sender,e);
		}
	}
}
