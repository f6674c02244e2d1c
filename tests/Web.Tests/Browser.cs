using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Web.Tests
{
	/// <summary>One response of the site, after any redirects were followed.</summary>
	public class Page
	{
		public Uri Url;
		public int Status;
		public string Html;
		public List<string> Redirects = new List<string>();

		/// <summary>The value of an input field (hidden, text, password left out: browsers send it empty).</summary>
		public string Field(string name)
		{
			string v;
			return Fields().TryGetValue(name, out v) ? v : null;
		}

		/// <summary>The fields a browser posts back with the form: inputs and each select's selected option.</summary>
		public Dictionary<string, string> Fields()
		{
			var fields = new Dictionary<string, string>();
			foreach (Match m in Regex.Matches(Html, "<input[^>]*>", RegexOptions.IgnoreCase))
			{
				var a = Attributes(m.Value);
				string type = a.ContainsKey("type") ? a["type"].ToLower() : "text";
				if (!a.ContainsKey("name") || type == "submit" || type == "image" || type == "button" || type == "checkbox" && !a.ContainsKey("checked"))
					continue;
				fields[a["name"]] = a.ContainsKey("value") ? a["value"] : "";
			}
			foreach (Match m in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			{
				var options = Options(Attributes(m.Value)["name"]);
				var selected = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*>", RegexOptions.IgnoreCase);
				if (selected.Success)
					fields[Attributes(m.Value)["name"]] = Attributes(selected.Value)["value"];
				else if (options.Count > 0 && !m.Groups[1].Value.Contains("size="))
					fields[Attributes(m.Value)["name"]] = options[0];
			}
			return fields;
		}

		/// <summary>The option values of a select (dropdown or list box).</summary>
		public List<string> Options(string name)
		{
			var list = new List<string>();
			var select = Regex.Match(Html, "<select[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			foreach (Match m in Regex.Matches(select.Groups[1].Value, "<option[^>]*>", RegexOptions.IgnoreCase))
				list.Add(Attributes(m.Value)["value"]);
			return list;
		}

		/// <summary>The text of an element by its id (label spans).</summary>
		public string Text(string id)
		{
			var m = Regex.Match(Html, "<(\\w+)[^>]*id=\"" + Regex.Escape(id) + "\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline);
			return m.Success ? HttpUtility.HtmlDecode(m.Groups[2].Value) : null;
		}

		/// <summary>The attributes of the tag with this id.</summary>
		public Dictionary<string, string> Tag(string id)
		{
			var m = Regex.Match(Html, "<\\w+[^>]*id=\"" + Regex.Escape(id) + "\"[^>]*>");
			return m.Success ? Attributes(m.Value) : null;
		}

		public string FormAction()
		{
			return Attributes(Regex.Match(Html, "<form[^>]*>", RegexOptions.IgnoreCase).Value)["action"];
		}

		static Dictionary<string, string> Attributes(string tag)
		{
			var a = new Dictionary<string, string>();
			foreach (Match m in Regex.Matches(tag, "([\\w:-]+)=\"([^\"]*)\""))
				a[m.Groups[1].Value.ToLower()] = HttpUtility.HtmlDecode(m.Groups[2].Value);
			foreach (Match m in Regex.Matches(tag, "\\s(selected|checked)(?=[\\s>/])"))
				a[m.Groups[1].Value] = m.Groups[1].Value;
			return a;
		}
	}

	/// <summary>A browser without scripts: keeps its cookies, follows redirects, posts forms back.</summary>
	public class Browser
	{
		public readonly CookieContainer Cookies = new CookieContainer();
		readonly Uri root;

		public Browser(string root) { this.root = new Uri(root); }

		public Page Get(string path) { return Send(new Uri(root, path), null); }

		/// <summary>Posts the page's form as a browser does when the button (or, for an
		/// auto-postback control, __EVENTTARGET in the changes) submits it.</summary>
		public Page Post(Page page, string button, IDictionary<string, string> changes = null)
		{
			var fields = page.Fields();
			if (changes != null)
				foreach (var c in changes)
					fields[c.Key] = c.Value;
			if (button != null)
				fields[button] = page.Tag(button)["value"];
			var body = new StringBuilder();
			foreach (var f in fields)
				body.Append(body.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(f.Key)).Append('=').Append(HttpUtility.UrlEncode(f.Value));
			return Send(new Uri(page.Url, page.FormAction()), body.ToString());
		}

		Page Send(Uri url, string body)
		{
			var page = new Page();
			while (true)
			{
				var req = (HttpWebRequest)WebRequest.Create(url);
				req.CookieContainer = Cookies;
				req.AllowAutoRedirect = false;
				req.Timeout = 120000;
				req.UserAgent = "Mozilla/5.0 (Web.Tests)";
				if (body != null)
				{
					req.Method = "POST";
					req.ContentType = "application/x-www-form-urlencoded";
					var bytes = Encoding.UTF8.GetBytes(body);
					using (var s = req.GetRequestStream())
						s.Write(bytes, 0, bytes.Length);
				}
				HttpWebResponse resp;
				try { resp = (HttpWebResponse)req.GetResponse(); }
				catch (WebException e) when (e.Response != null) { resp = (HttpWebResponse)e.Response; }
				using (resp)
				using (var r = new StreamReader(resp.GetResponseStream()))
				{
					page.Url = url;
					page.Status = (int)resp.StatusCode;
					page.Html = r.ReadToEnd();
					if (page.Status != 301 && page.Status != 302)
						return page;
					url = new Uri(url, resp.Headers["Location"]);
					page.Redirects.Add(url.AbsolutePath);
					body = null;
				}
			}
		}
	}
}
