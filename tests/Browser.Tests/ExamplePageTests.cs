/*
 * Copies the two control example pages from the repository's tests folder into the running site's
 * examples folder, then opens each in Chrome without logging in and checks that a pick posts back
 * and the page reports it. The constructor runs for every test, but a page already copied is left
 * as it is.
 */
using System.IO;
using OpenQA.Selenium;
using Xunit;

namespace Browser.Tests
{
	/// <summary>The control libraries' example pages (tests/Controls.Tests/web, tests/Combo.Tests/web),
	/// served by the site's host from a folder of the running site.</summary>
	[Collection("Site")]
	public class ExamplePageTests
	{
		readonly SiteFixture site;

		public ExamplePageTests(SiteFixture site)
		{
			this.site = site;
			string folder = Path.Combine(site.RunDir, "site", "examples");
			Directory.CreateDirectory(folder);
			foreach (string page in new[] { "Controls.Tests/web/Calendar.aspx", "Combo.Tests/web/Combo.aspx" })
			{
				string link = Path.Combine(folder, Path.GetFileName(page));
				if (!File.Exists(link))
					File.Copy(Path.Combine(site.Root, "tests", page), link);
			}
		}

		[Fact]
		public void Calendar_APickedDayPostsBackAndRaisesValueChanged()
		{
			using (var c = new Chrome(site.Url))
			{
				c.Go("examples/Calendar.aspx");
				var html = c.Driver.FindElement(By.TagName("html"));
				// Cells styled gray are skipped, so the 15 clicked lies in the shown month and not
				// in a spill-over day from a neighbouring month.
				c.Driver.FindElement(By.XPath("//td[not(contains(@style,'gray'))]/a[text()='15']")).Click();
				c.WaitForPage(html);
				Assert.Matches(@"^\d{4}-\d{2}-15$", c.Find("Picked").Text);
			}
		}

		[Fact]
		public void Combo_APickedRowPostsBackWithItsValueAndText()
		{
			using (var c = new Chrome(site.Url))
			{
				c.Go("examples/Combo.aspx");
				var html = c.Driver.FindElement(By.TagName("html"));
				// Opens the drop-down and clicks the second row (index 1), the one with value 2
				// and text Beta.
				c.Js("igcmbo_onmousedown(null, 'Combo1'); igcmbo_combos['Combo1'].rows[1].click();");
				c.WaitForPage(html);
				Assert.Equal("Picked row 1: 2 Beta", c.Find("Picked").Text);
			}
		}
	}
}
