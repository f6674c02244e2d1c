using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.UltraWebGrid;

namespace Grid.Tests
{
	// A page holding one grid, run through the ASP.NET page life cycle in-process. A post-back is
	// sent as form fields (__VIEWSTATE from the last response plus the grid's hidden field).
	public class GridPage : Page
	{
		public UltraWebGrid Grid;
		public Action<GridPage> OnPageLoad;
		public string Html;

		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();
			EnableViewStateMac = false;
			HtmlForm form = new HtmlForm();
			form.ID = "form1";
			Controls.Add(form);
			Grid = new UltraWebGrid();
			Grid.ID = "grd";
			form.Controls.Add(Grid);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (OnPageLoad != null)
				OnPageLoad(this);
		}

		// The form's up-level check reads HttpContext.Current, which only a hosted request sets.
		protected override void OnPreRenderComplete(EventArgs e)
		{
			HttpContext.Current = Context;
			try { base.OnPreRenderComplete(e); }
			finally { HttpContext.Current = null; }
		}

		// Runs one request; form is null for the first (GET) request, else the posted fields.
		public static GridPage Run(Action<GridPage> onLoad, GridPage previous, params string[] fields)
		{
			string query = "";
			if (previous != null)
			{
				string viewState = Regex.Match(previous.Html, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
				query = "__VIEWSTATE=" + HttpUtility.UrlEncode(viewState);
				for (int i = 0; i + 1 < fields.Length; i += 2)
					query += "&" + fields[i] + "=" + HttpUtility.UrlEncode(fields[i + 1]);
			}
			HttpRequest request = new HttpRequest("grid.aspx", "http://localhost/grid.aspx", query);
			HttpBrowserCapabilities browser = new HttpBrowserCapabilities();
			browser.Capabilities = new Hashtable { { "browser", "IE" }, { "majorversion", "6" }, { "ecmascriptversion", "3.0" }, { "w3cdomversion", "1.0" }, { "tagwriter", typeof(HtmlTextWriter).FullName } };
			request.Browser = browser;
			StringWriter output = new StringWriter();
			GridPage page = new GridPage();
			page.OnPageLoad = onLoad;
			page.ProcessRequest(new HttpContext(request, new HttpResponse(output)));
			page.Html = output.ToString();
			return page;
		}
	}
}
