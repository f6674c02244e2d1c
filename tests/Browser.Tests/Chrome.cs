using System;
using System.IO;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;

namespace Browser.Tests
{
	/// <summary>Debian's headless Chromium driven through chromedriver, with the few steps a user
	/// takes on the site's pages.</summary>
	public class Chrome : IDisposable
	{
		public readonly ChromeDriver Driver;
		readonly string url;
		readonly string profile = Path.Combine(Path.GetTempPath(), "labelassist-chrome-" + Guid.NewGuid().ToString("N"));

		public Chrome(string url)
		{
			this.url = url;
			var service = ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver");
			service.HideCommandPromptWindow = true;
			service.SuppressInitialDiagnosticInformation = true;
			var options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium", UnhandledPromptBehavior = UnhandledPromptBehavior.Ignore };
			options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run",
				"--disable-background-networking", "--disable-component-update", "--disable-sync", "--user-data-dir=" + profile);
			Driver = new ChromeDriver(service, options, TimeSpan.FromSeconds(60));
		}

		/// <summary>Opens a page of the site (path relative to the site root).</summary>
		public void Go(string path) { Driver.Navigate().GoToUrl(url + path); }

		/// <summary>The path of the page shown, e.g. "/Customers.aspx".</summary>
		public string PagePath { get { return new Uri(Driver.Url).AbsolutePath; } }

		public IWebElement Find(string id) { return Driver.FindElement(By.Id(id)); }

		public bool Exists(string id) { return Driver.FindElements(By.Id(id)).Count > 0; }

		public void Type(string id, string text)
		{
			var box = Find(id);
			box.Clear();
			box.SendKeys(text);
		}

		/// <summary>Picks the option with this text; for an auto-postback list, waits for the next page.</summary>
		public void Select(string id, string text)
		{
			var html = Driver.FindElement(By.TagName("html"));
			var list = Find(id);
			bool postsBack = (list.GetAttribute("onchange") ?? "").Contains("__doPostBack");
			list.FindElement(By.XPath("option[normalize-space(.)='" + text + "']")).Click();
			if (postsBack)
				WaitForPage(html);
		}

		/// <summary>Clicks a link or a submit button and waits for the next page (or the alert that stops the submit).</summary>
		public void Click(string id)
		{
			var html = Driver.FindElement(By.TagName("html"));
			Find(id).Click();
			WaitForPage(html);
		}

		/// <summary>Clicks a button whose script keeps the page (no post-back).</summary>
		public void Press(string id) { Find(id).Click(); }

		/// <summary>Waits until the page holding this element was replaced and the next one loaded, or an alert is shown.</summary>
		public void WaitForPage(IWebElement oldHtml)
		{
			try
			{
				new WebDriverWait(Driver, TimeSpan.FromSeconds(60)).Until(d => IsStale(oldHtml));
				new WebDriverWait(Driver, TimeSpan.FromSeconds(60)).Until(d =>
					((IJavaScriptExecutor)d).ExecuteScript("return document.readyState").Equals("complete"));
			}
			catch (UnhandledAlertException) { }
		}

		/// <summary>Waits until an element with this id is shown (e.g. in a window just opened).</summary>
		public IWebElement WaitFor(string id)
		{
			return new WebDriverWait(Driver, TimeSpan.FromSeconds(60)).Until(d => Exists(id) ? Find(id) : null);
		}

		static bool IsStale(IWebElement e)
		{
			try { var _ = e.Enabled; return false; }
			catch (StaleElementReferenceException) { return true; }
			// Chromium may report a node of the unloaded page as an inspector error instead.
			catch (UnknownErrorException e2) when (e2.Message.Contains("does not belong to the document")) { return true; }
		}

		public object Js(string script, params object[] args) { return Driver.ExecuteScript(script, args); }

		/// <summary>The text of the alert shown now (accepted), or null when there is none.</summary>
		public string Alert()
		{
			try
			{
				var alert = Driver.SwitchTo().Alert();
				string text = alert.Text;
				alert.Accept();
				return text;
			}
			catch (NoAlertPresentException) { return null; }
		}

		public void Login(string user, string password)
		{
			Go("Login.aspx");
			Select("ddListServers", "Kali");
			Type("_txtUserName", user);
			Type("_txtPassword", password);
			Click("_btnLogin");
		}

		public void Dispose()
		{
			Driver.Quit();
			try { Directory.Delete(profile, true); } catch (IOException) { }
		}
	}
}
