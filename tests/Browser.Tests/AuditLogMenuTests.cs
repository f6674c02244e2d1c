/*
 * Logs in as admin and checks that AuditLog.aspx shows the exporter's LicenseException page
 * instead of the grid, and that each admin menu link, and HyperLink6 on Department.aspx, lands on
 * its page.
 */
using Xunit;

namespace Browser.Tests
{
	/// <summary>AuditLog.aspx, whose Excel exporter's licence is refused, and the menu links that lead to
	/// the admin pages.</summary>
	[Collection("Site")]
	public class AuditLogMenuTests
	{
		readonly SiteFixture site;

		public AuditLogMenuTests(SiteFixture site) { this.site = site; }

		[Fact]
		public void AuditLog_EndsInTheExportersLicenseException()
		{
			using (var c = site.LoginAsAdmin())
			{
				c.Go("AuditLog.aspx");
				Assert.Contains("System.ComponentModel.LicenseException", c.Driver.PageSource);
				Assert.Contains("No licence is available for UltraWebGridExcelExporter.", c.Driver.PageSource);
				Assert.False(c.Exists("grdLog_main"));
			}
		}

		[Fact]
		public void MenuLinks_LeadToEachPage()
		{
			using (var c = site.LoginAsAdmin())
			{
				c.Go("Products.aspx");
				// The list alternates link ids and expected paths: each id is clicked, then the
				// path after it is asserted, so the order of the pairs matters.
				foreach (var link in new[] { "HyperLinkRoles", "/Roles.aspx", "HyperLinkUser", "/Users.aspx", "HyperLinkProduct", "/Products.aspx", "HyperLinkAuditLog", "/AuditLog.aspx" })
					if (link.StartsWith("/"))
						Assert.Equal(link, c.PagePath);
					else
						c.Click("AdminMenu1_" + link);
				c.Go("Department.aspx");
				c.Click("HyperLink6");
				Assert.Equal("/Category.aspx", c.PagePath);
			}
		}
	}
}
