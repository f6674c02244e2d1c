using System.Collections.Generic;
using System.Linq;
using OpenQA.Selenium;

namespace Browser.Tests
{
	/// <summary>What a user does with a page's grid (rendered as the table "&lt;id&gt;_main"): reads the
	/// shown rows and headers, clicks a row, fills the edit boxes and adds, edits or deletes rows.</summary>
	public static class GridSteps
	{
		/// <summary>The shown rows, each as its shown cells joined by '|'.</summary>
		public static List<string> Rows(this Chrome c, string grid)
		{
			return c.Driver.FindElements(By.CssSelector("#" + grid + "_main > tbody > tr")).Where(r => r.Displayed)
				.Select(r => string.Join("|", r.FindElements(By.TagName("td")).Where(d => d.Displayed).Select(d => d.Text))).ToList();
		}

		/// <summary>The shown column headers.</summary>
		public static List<string> Headers(this Chrome c, string grid)
		{
			return c.Driver.FindElements(By.CssSelector("#" + grid + "_main > thead th")).Where(h => h.Displayed).Select(h => h.Text).ToList();
		}

		/// <summary>Clicks the row that shows this text in one of its cells.</summary>
		public static void ClickRow(this Chrome c, string grid, string text)
		{
			c.Driver.FindElement(By.XPath("//table[@id='" + grid + "_main']/tbody/tr[td[normalize-space(.)='" + text + "']]/td[last()]")).Click();
		}

		/// <summary>Types into the edit boxes (id → text), then Update.</summary>
		public static void Fill(this Chrome c, params string[] idsAndTexts)
		{
			for (int i = 0; i < idsAndTexts.Length; i += 2)
				c.Type(idsAndTexts[i], idsAndTexts[i + 1]);
			c.Press("cmdUpdate");
		}

		/// <summary>Add, the boxes, Update.</summary>
		public static void AddRow(this Chrome c, params string[] idsAndTexts)
		{
			c.Press("cmdAdd");
			c.Fill(idsAndTexts);
		}

		/// <summary>Clicks the row, Edit, the boxes, Update.</summary>
		public static void EditRow(this Chrome c, string grid, string rowText, params string[] idsAndTexts)
		{
			c.ClickRow(grid, rowText);
			c.Press("cmdEdit");
			c.Fill(idsAndTexts);
		}

		/// <summary>Clicks the row, Delete.</summary>
		public static void DeleteRow(this Chrome c, string grid, string rowText)
		{
			c.ClickRow(grid, rowText);
			c.Press("cmdDelete");
		}
	}
}
