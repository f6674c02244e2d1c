using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Tests.Shared
{
	// A page holding one control, run through the ASP.NET page life cycle in-process. A post-back is
	// sent as form fields (__VIEWSTATE from the last response plus the control's own fields).
	public abstract class ControlPage<TPage> : Page where TPage : ControlPage<TPage>, new()
	{
		public Action<TPage> OnPageLoad;
		public string Html;

		// The control the page holds, made when the page builds its form.
		protected abstract Control CreateControl();

		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();
			EnableViewStateMac = false;
			HtmlForm form = new HtmlForm();
			form.ID = "form1";
			Controls.Add(form);
			form.Controls.Add(CreateControl());
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (OnPageLoad != null)
				OnPageLoad((TPage)this);
		}

		// The form's up-level check reads HttpContext.Current, which only a hosted request sets.
		protected override void OnPreRenderComplete(EventArgs e)
		{
			HttpContext.Current = Context;
			try { base.OnPreRenderComplete(e); }
			finally { HttpContext.Current = null; }
		}

		// Runs one request: a GET when previous is null, else a post-back of the given name/value fields.
		public static TPage Run(Action<TPage> onLoad, TPage previous, params string[] fields)
		{
			string query = "";
			if (previous != null)
			{
				string viewState = Regex.Match(previous.Html, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
				query = "__VIEWSTATE=" + HttpUtility.UrlEncode(viewState);
				for (int i = 0; i + 1 < fields.Length; i += 2)
					query += "&" + fields[i] + "=" + HttpUtility.UrlEncode(fields[i + 1]);
			}
			HttpRequest request = new HttpRequest("page.aspx", "http://localhost/page.aspx", query);
			HttpBrowserCapabilities browser = new HttpBrowserCapabilities();
			browser.Capabilities = new Hashtable { { "browser", "IE" }, { "majorversion", "6" }, { "ecmascriptversion", "3.0" }, { "w3cdomversion", "1.0" }, { "tagwriter", typeof(HtmlTextWriter).FullName } };
			request.Browser = browser;
			StringWriter output = new StringWriter();
			TPage page = new TPage();
			page.OnPageLoad = onLoad;
			page.ProcessRequest(new HttpContext(request, new HttpResponse(output)));
			page.Html = output.ToString();
			return page;
		}
	}
}
