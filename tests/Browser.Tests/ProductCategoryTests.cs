/*
 * Runs each test on both pages through xUnit theories, because the pages share control IDs and
 * differ only in the owner table, the Internal flag and the wording of the ID prompt. The first
 * theory seeds an owner and two products through SQL, adds, edits and deletes through the grid,
 * saves, then checks both the grid and the Products table.
 */
using Xunit;

namespace Browser.Tests
{
	/// <summary>Products.aspx (a customer's products) and Category.aspx (a department's categories): one
	/// Products table told apart by Internal, each page with its own procedures; the label list and a
	/// label's fields come from the print server stand-in.</summary>
	[Collection("Site")]
	public class ProductCategoryTests
	{
		readonly SiteFixture site;

		public ProductCategoryTests(SiteFixture site) { this.site = site; }

		[Theory, InlineData("Products.aspx", "Customers", "false", "PP"), InlineData("Category.aspx", "Departments", "true", "PC")]
		public void RowsListed_Added_Edited_AndDeleted_AreSaved(string page, string owners, string isInternal, string id)
		{
			// Only the first returned ID, the E product's, is kept, because only that row's grid
			// text is matched.
			string kpiid = site.Db.Query("INSERT INTO " + owners + " (CustID, Name) VALUES ('" + id + "', 'Owner');"
				+ "INSERT INTO Products (ProductID, CustID, Description, Label, Internal) VALUES ('" + id + "E', '" + id + "', 'Old', 'Vial', " + isInternal + "),"
				+ " ('" + id + "D', '" + id + "', 'Gone', 'Vial', " + isInternal + ") RETURNING ID").Split('\n')[0];
			using (var c = site.LoginAsAdmin())
			{
				c.Go(page);
				Assert.Contains(kpiid + "|" + id + "E|" + id + "|Old|Vial", c.Rows("grdProduct"));
				c.Press("cmdAdd");
				c.Select("ddListCustomers", id);
				c.Select("ddListLabel", "Carton");
				c.Fill("txProductID", id + "A", "txDescription", "New");
				c.EditRow("grdProduct", id + "E", "txDescription", "Edited");
				c.DeleteRow("grdProduct", id + "D");
				c.Click("cmdSave");
				Assert.Contains(c.Rows("grdProduct"), row => row.EndsWith("|" + id + "A|" + id + "|New|Carton"));
			}
			// Booleans come back as t or f, so the first letter of isInternal is expected, e.g.
			// 'PCA|New|Carton|t' for Category.aspx. D is absent because it was deleted.
			Assert.Equal(id + "A|New|Carton|" + isInternal.Substring(0, 1) + "\n" + id + "E|Edited|Vial|" + isInternal.Substring(0, 1),
				site.Db.Query("SELECT ProductID, Description, Label, Internal FROM Products WHERE CustID = '" + id + "' ORDER BY ProductID"));
		}

		[Theory, InlineData("Products.aspx"), InlineData("Category.aspx")]
		public void GetFields_ListsTheChosenLabelsFields_AndClearFieldsEmptiesThem(string page)
		{
			using (var c = site.LoginAsAdmin())
			{
				c.Go(page);
				c.Select("ddListLabel", "Vial");
				c.Click("cmdFields");
				// Vial's fields are each followed by ' -', and the same button then clears them.
				Assert.Equal("Description - ndc - lot - xMonth - xYear -", c.Find("lblFields").Text);
				Assert.Equal("Clear Fields", c.Find("cmdFields").GetAttribute("value"));
				c.Click("cmdFields");
				Assert.Equal("", c.Find("lblFields").Text);
			}
		}

		[Theory, InlineData("Products.aspx", "product ID"), InlineData("Category.aspx", "category ID")]
		public void EmptyID_IsRefusedBeforeThePost(string page, string name)
		{
			using (var c = site.LoginAsAdmin())
			{
				c.Go(page);
				c.AddRow("txDescription", "No ID");
				c.Press("cmdSave");
				Assert.Equal("Please enter the " + name + ".", c.Alert());
			}
			// Checked after the browser closes, by description, since no ID was entered.
			Assert.Equal("0", site.Db.Query("SELECT count(*) FROM Products WHERE Description = 'No ID'"));
		}
	}
}
