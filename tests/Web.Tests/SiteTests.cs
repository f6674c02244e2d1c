using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Web.Tests
{
	/// <summary>The site's jobs over HTTP, as a browser does them.</summary>
	[Collection("Site")]
	public class SiteTests
	{
		readonly SiteFixture site;

		public SiteTests(SiteFixture site) { this.site = site; }

		[Fact]
		public void LoginPage_ListsTheSite()
		{
			var page = new Browser(site.Url).Get("Login.aspx");
			Assert.Equal(200, page.Status);
			Assert.Equal(new List<string> { "Kali" }, page.Options("ddListServers"));
		}

		[Fact]
		public void Login_WithWrongPassword_ShowsTheError()
		{
			Page page;
			site.LoginAs("admin", "wrong", out page);
			Assert.Empty(page.Redirects);
			Assert.Contains("Invalid user name or password", page.Text("LabelError"));
		}

		[Fact]
		public void Login_AsAdmin_GoesOnToTheLabelPage()
		{
			Page page;
			site.LoginAs("admin", "admin", out page);
			Assert.Equal(new List<string> { "/Default.aspx", "/LabelAssist.aspx" }, page.Redirects);
		}

		[Fact]
		public void PageWithoutSession_ShowsTimeOut_WhoseButtonReturnsToLogin()
		{
			var b = new Browser(site.Url);
			var page = b.Get("PasswordChange.aspx");
			Assert.NotNull(page.Tag("cmdSignOn"));
			page = b.Post(page, "cmdSignOn");
			Assert.Equal("/Login.aspx", page.Redirects.Last());
			Assert.NotNull(page.Tag("_btnLogin"));
		}

		[Fact]
		public void Logout_EndsTheSession()
		{
			var b = site.LoginAsAdmin();
			Assert.NotNull(b.Get("PasswordChange.aspx").Tag("cmdSave"));
			var page = b.Post(b.Get("Logout.aspx"), "cmdLogout");
			Assert.Equal("/Login.aspx", page.Redirects.Last());
			Assert.NotNull(b.Get("PasswordChange.aspx").Tag("cmdSignOn"));
		}
	}
}
