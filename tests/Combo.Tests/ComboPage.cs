using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.WebCombo;

namespace Combo.Tests
{
	// A page holding one combo, run through the ASP.NET page life cycle in-process. A post-back is
	// sent as form fields (__VIEWSTATE from the last response plus the combo's hidden field).
	public class ComboPage : Page
	{
		public WebCombo Combo;
		public Action<ComboPage> OnPageLoad;
		public string Html;

		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();
			EnableViewStateMac = false;
			HtmlForm form = new HtmlForm();
			form.ID = "form1";
			Controls.Add(form);
			Combo = new WebCombo();
			Combo.ID = "Combo1";
			form.Controls.Add(Combo);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			OnPageLoad(this);
		}

		// The form's up-level check reads HttpContext.Current, which only a hosted request sets.
		protected override void OnPreRenderComplete(EventArgs e)
		{
			HttpContext.Current = Context;
			try { base.OnPreRenderComplete(e); }
			finally { HttpContext.Current = null; }
		}

		// Runs one request: a GET when previous is null, else a post-back of the given fields.
		public static ComboPage Run(Action<ComboPage> onLoad, ComboPage previous, params string[] fields)
		{
			string query = "";
			if (previous != null)
			{
				string viewState = Regex.Match(previous.Html, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
				query = "__VIEWSTATE=" + HttpUtility.UrlEncode(viewState);
				for (int i = 0; i + 1 < fields.Length; i += 2)
					query += "&" + fields[i] + "=" + HttpUtility.UrlEncode(fields[i + 1]);
			}
			HttpRequest request = new HttpRequest("combo.aspx", "http://localhost/combo.aspx", query);
			HttpBrowserCapabilities browser = new HttpBrowserCapabilities();
			browser.Capabilities = new Hashtable { { "browser", "IE" }, { "majorversion", "6" }, { "ecmascriptversion", "3.0" }, { "w3cdomversion", "1.0" }, { "tagwriter", typeof(HtmlTextWriter).FullName } };
			request.Browser = browser;
			StringWriter output = new StringWriter();
			ComboPage page = new ComboPage();
			page.OnPageLoad = onLoad;
			page.ProcessRequest(new HttpContext(request, new HttpResponse(output)));
			page.Html = output.ToString();
			return page;
		}
	}
}
