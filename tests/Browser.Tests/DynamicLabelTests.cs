using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace Browser.Tests
{
	/// <summary>DynamicLabel.aspx: a department's categories, the category label's fields (from the print
	/// server) as text boxes, and the internal label rows, whose Values are those boxes joined.</summary>
	[Collection("Site")]
	public class DynamicLabelTests
	{
		readonly SiteFixture site;

		public DynamicLabelTests(SiteFixture site) { this.site = site; }

		// A department with three categories (labels Vial, Carton and one the print server lacks) and, under the first, two internal labels.
		string[] Setup(string dept)
		{
			return site.Db.Query("INSERT INTO Departments (CustID, Name) VALUES ('" + dept + "', 'Lab');"
				+ "INSERT INTO Products (ProductID, CustID, Description, Label, Internal) VALUES ('" + dept + "V', '" + dept + "', 'Vials', 'Vial.lwl', true), ('" + dept + "W', '" + dept + "', 'Cartons', 'Carton.lwl', true), ('" + dept + "X', '" + dept + "', 'Unknown', 'Missing.lwl', true);"
				+ "INSERT INTO InternalLabels (CustID, ProductID, Data) VALUES ('" + dept + "', '" + dept + "V', 'N1;Old;L1;01;2030;'), ('" + dept + "', '" + dept + "V', 'N2;Gone;L2;02;2031;') RETURNING ID").Split('\n');
		}

		// The names beside the generated boxes.
		static string[] Fields(Chrome c)
		{
			return c.Driver.FindElements(By.XPath("//input[@data-key='Values']/../../td[1]")).Select(td => td.Text).ToArray();
		}

		[Fact]
		public void Department_ListsItsCategories_AndTheCategoryLabelsFieldsAreInputs()
		{
			Setup("DL");
			Setup("DN");
			using (var c = site.LoginAsAdmin())
			{
				c.Go("DynamicLabel.aspx");
				c.Select("ddCustID", "DL");
				Assert.Equal(new[] { "DLV", "DLW", "DLX" }, c.Find("ddProdID").FindElements(By.TagName("option")).Select(o => o.Text));
				c.Click("cmdSearch");
				Assert.Equal(new[] { "Description", "ndc", "lot", "xMonth", "xYear" }, Fields(c));
				Assert.Equal(2, c.Rows("grdLLMEntry").Count);
				c.Select("ddProdID", "DLW");
				Assert.Equal(7, Fields(c).Length);
				Assert.Empty(c.Rows("grdLLMEntry"));
				c.Select("ddProdID", "DLX");
				// a category whose label the print server lacks: no boxes, the server's error shown
				Assert.Empty(Fields(c));
				Assert.StartsWith("ERROR !!! Error:Unknown label", c.Find("lblStatus").Text);
				// another department shows its own first category's rows and fields, not the last ones
				c.Select("ddCustID", "DN");
				Assert.Equal(2, c.Rows("grdLLMEntry").Count);
				Assert.Equal(5, Fields(c).Length);
			}
		}

		[Fact]
		public void RowsAddedEditedAndDeleted_AreSaved()
		{
			string[] ids = Setup("DR");
			using (var c = site.LoginAsAdmin())
			{
				c.Go("DynamicLabel.aspx");
				c.Select("ddCustID", "DR");
				c.Click("cmdSearch");
				var boxes = c.Driver.FindElements(By.CssSelector("input[data-key=Values]"));
				c.Press("cmdAdd");
				for (int i = 0; i < boxes.Count; i++)
					boxes[i].SendKeys("A" + i);
				c.Press("cmdUpdate");
				c.ClickRow("grdLLMEntry", "N1;Old;L1;01;2030;");
				c.Press("cmdEdit");
				Assert.Equal("Old", boxes[1].GetAttribute("value"));
				boxes[1].Clear();
				boxes[1].SendKeys("New");
				c.Press("cmdUpdate");
				c.DeleteRow("grdLLMEntry", "N2;Gone;L2;02;2031;");
				c.Click("cmdSave");
			}
			Assert.Equal(ids[0] + "|N1;New;L1;01;2030;\n" + (int.Parse(ids[1]) + 1) + "|A0;A1;A2;A3;A4;",
				site.Db.Query("SELECT ID, Data FROM InternalLabels WHERE CustID = 'DR' AND ProductID = 'DRV' ORDER BY ID"));
		}

		// The row's Values hold the fields in txtFields' order (Description;ndc;lot;xMonth;xYear); Vial has no quantity.
		[Fact]
		public void Print_OpensThePrintPageWithTheClickedRowsFields()
		{
			Setup("DP");
			using (var c = site.LoginAsAdmin())
			{
				c.Go("DynamicLabel.aspx");
				c.Select("ddCustID", "DP");
				c.Click("cmdSearch");
				c.ClickRow("grdLLMEntry", "N2;Gone;L2;02;2031;");
				c.Press("cmdPrint");
				c.Driver.SwitchTo().Window(c.Driver.WindowHandles.Last());
				c.WaitFor("lblDescription");
				Assert.Equal("/PrintLabel.aspx", c.PagePath);
				Assert.Equal(new[] { "N2", "Gone", "" }, new[] { c.Find("lblDescription").Text, c.Find("lblNDC").Text, c.Find("lblQty").Text });
			}
		}
	}
}
