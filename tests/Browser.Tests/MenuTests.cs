using Xunit;

namespace Browser.Tests
{
	/// <summary>The links of the page frame and of the menus that lead to the label and grid pages.</summary>
	[Collection("Site")]
	public class MenuTests
	{
		readonly SiteFixture site;

		public MenuTests(SiteFixture site) { this.site = site; }

		[Fact]
		public void Links_LeadToEachPage()
		{
			using (var c = site.LoginAsAdmin())
			{
				Assert.Equal("/LabelAssist.aspx", c.PagePath);
				foreach (var link in new[] { "Admin", "/Customers.aspx", "InternalLabel", "/DynamicLabel.aspx", "HyperLink1", "/Department.aspx",
					"Admin", "/Customers.aspx", "AdminMenu1_HyperLinkCustomer", "/Customers.aspx", "Label", "/LabelAssist.aspx" })
					if (link.StartsWith("/"))
						Assert.Equal(link, c.PagePath);
					else
						c.Click(link);
			}
		}
	}
}
