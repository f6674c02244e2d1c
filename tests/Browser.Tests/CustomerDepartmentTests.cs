/*
 * Runs each test against both Customers.aspx and Department.aspx, which share the grdCustomer grid
 * and the cmdAdd, cmdEdit and cmdSave buttons. Rows are seeded straight into PostgreSQL through
 * Db.Query, the page is driven through the browser session from SiteFixture, and the tables are
 * read back afterwards. Each case uses its own CustID prefix, so rows that other tests leave in
 * the shared database don't match its queries.
 */
using Xunit;

namespace Browser.Tests
{
	/// <summary>Customers.aspx and Department.aspx: the same grid of IDs and names, each page with its own
	/// class, procedures and permissions; every change is checked in the database.</summary>
	[Collection("Site")]
	public class CustomerDepartmentTests
	{
		readonly SiteFixture site;

		public CustomerDepartmentTests(SiteFixture site) { this.site = site; }

		[Theory, InlineData("Customers.aspx", "Customers", "LC"), InlineData("Department.aspx", "Departments", "LD")]
		public void Admin_SeesTheRowsWithTheirIDs(string page, string table, string id)
		{
			// RETURNING ID makes Query give back the new row's ID, which the admin grid must show
			// ahead of the CustID and name, e.g. "7|LC|Listed".
			string kpiid = site.Db.Query("INSERT INTO " + table + " (CustID, Name) VALUES ('" + id + "', 'Listed') RETURNING ID");
			using (var c = site.LoginAsAdmin())
			{
				c.Go(page);
				Assert.Contains(kpiid + "|" + id + "|Listed", c.Rows("grdCustomer"));
			}
		}

		[Theory, InlineData("Customers.aspx", "Customers", "AC"), InlineData("Department.aspx", "Departments", "AD")]
		public void TwoRowsAdded_AreSavedTogether(string page, string table, string id)
		{
			using (var c = site.LoginAsAdmin())
			{
				c.Go(page);
				c.AddRow("txCustomerID", id + "1", "txName", "First");
				c.AddRow("txCustomerID", id + "2", "txName", "Second");
				c.Click("cmdSave");
				// The pattern id + "_" matches exactly one more character, so for "AC" it finds
				// AC1 and AC2; Query puts one row on each line with columns joined by '|'.
				Assert.Equal(id + "1|First\n" + id + "2|Second", site.Db.Query("SELECT CustID, Name FROM " + table + " WHERE CustID LIKE '" + id + "_' ORDER BY CustID"));
				Assert.Contains(id + "2|Second", string.Join("\n", c.Rows("grdCustomer")));
			}
		}

		[Theory, InlineData("Customers.aspx", "Customers", "EC"), InlineData("Department.aspx", "Departments", "ED")]
		public void NameEdited_IsSaved(string page, string table, string id)
		{
			site.Db.Query("INSERT INTO " + table + " (CustID, Name) VALUES ('" + id + "', 'Old name')");
			using (var c = site.LoginAsAdmin())
			{
				c.Go(page);
				c.EditRow("grdCustomer", id, "txName", "New name");
				c.Click("cmdSave");
				Assert.Equal("New name", site.Db.Query("SELECT Name FROM " + table + " WHERE CustID = '" + id + "'"));
			}
		}

		[Theory, InlineData("Customers.aspx", "Customers", "DC"), InlineData("Department.aspx", "Departments", "DD")]
		public void RowDeleted_IsGoneAfterSave(string page, string table, string id)
		{
			site.Db.Query("INSERT INTO " + table + " (CustID, Name) VALUES ('" + id + "', 'To delete'), ('" + id + "K', 'To keep')");
			using (var c = site.LoginAsAdmin())
			{
				c.Go(page);
				c.DeleteRow("grdCustomer", id);
				c.Click("cmdSave");
				// LIKE id% matches both seeded rows, so a single result of DCK (or DDK) shows that
				// only the deleted row went.
				Assert.Equal(id + "K", site.Db.Query("SELECT CustID FROM " + table + " WHERE CustID LIKE '" + id + "%'"));
			}
		}

		// Customers gates Add on AddCustomer and Edit/Save on AddCustomer or UpdateCustomer;
		// Department gates Add on AddProduct and Edit/Save on UpdateProduct.
		[Theory, InlineData("Customers.aspx", "UpdateCustomer", false, true), InlineData("Department.aspx", "AddProduct", true, false)]
		public void NonAdmin_SeesNoIDColumn_AndTheButtonsItsRoleAllows(string page, string permission, bool add, bool editAndSave)
		{
			// AddUser sets just this one permission column to true on a new role, and the user's
			// password is "pw".
			site.Db.AddUser("user" + permission, "role" + permission, permission);
			using (var c = site.LoginAs("user" + permission, "pw"))
			{
				c.Go(page);
				Assert.DoesNotContain("ID", c.Headers("grdCustomer"));
				Assert.Equal(new[] { add, editAndSave, editAndSave }, new[] { c.Find("cmdAdd").Enabled, c.Find("cmdEdit").Enabled, c.Find("cmdSave").Enabled });
			}
		}

		[Fact]
		public void EmptyCustomerID_IsRefusedBeforeThePost()
		{
			using (var c = site.LoginAsAdmin())
			{
				c.Go("Customers.aspx");
				c.AddRow("txCustomerID", "", "txName", "Nameless");
				c.Click("cmdSave");
				Assert.Equal("Please enter the customer ID.", c.Alert());
				// A count of 0 shows that the alert stopped the post before anything was saved.
				Assert.Equal("0", site.Db.Query("SELECT count(*) FROM Customers WHERE Name = 'Nameless'"));
			}
		}
	}
}
