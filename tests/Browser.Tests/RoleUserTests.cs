/*
 * Drives Roles.aspx, Users.aspx and Products.aspx in Chrome, mostly as the admin, and checks each
 * saved change with a direct query on Roles, Users and UserRoles. Roles and users needed
 * beforehand are inserted through SQL or Db.AddUser. The last theory logs in as a user whose role
 * grants only UpdateProduct, to compare which buttons each page enables.
 */
using OpenQA.Selenium;
using Xunit;

namespace Browser.Tests
{
	/// <summary>Roles.aspx (a role's eight permissions as check boxes) and Users.aspx (users with their
	/// role; Approved shown as a check box): every change is checked in the database.</summary>
	[Collection("Site")]
	public class RoleUserTests
	{
		readonly SiteFixture site;

		public RoleUserTests(SiteFixture site) { this.site = site; }

		// The rows end in check box cells: the row is clicked on the cell with the text.
		static void ClickCell(Chrome c, string grid, string text)
		{
			// Matches the text cell itself, unlike GridSteps.ClickRow, which clicks the row's last
			// cell; here that last cell is a check box.
			c.Driver.FindElement(By.XPath("//table[@id='" + grid + "_main']/tbody/tr/td[normalize-space(.)='" + text + "']")).Click();
		}

		/// <summary>
		/// Ends in 'RoleName = ' so callers append the quoted name. The columns come back joined by
		/// '|' in this order, with Permission last.
		/// </summary>
		const string Permissions = "SELECT AddLabel, UpdateLabel, AddCustomer, UpdateCustomer, AddProduct, UpdateProduct, Printing, LPSStatus, Permission FROM Roles WHERE RoleName = ";

		[Fact]
		public void RoleAddedWithTwoBoxes_GetsOnlyThose_AndLosesTheOneUncheckedLater()
		{
			site.Db.Query("INSERT INTO Roles (RoleName, Description, Printing) VALUES ('RoleGone', 'To delete', true)");
			using (var c = site.LoginAsAdmin())
			{
				c.Go("Roles.aspx");
				// Printing is the only permission set on RoleGone, so a checked box in the
				// second-to-last cell shows that the grid reads that column.
				Assert.True(c.Driver.FindElement(By.XPath("//tr[td='RoleGone']/td[last()-1]/input")).Selected);
				c.Press("cmdAdd");
				c.Press("cbAddLabel");
				c.Press("cbPrinting");
				c.Fill("txRoleName", "Packer", "txRoleDescription", "Packs");
				ClickCell(c, "grdRoles", "RoleGone");
				c.Press("cmdDelete");
				c.Click("cmdSave");
				// With AddLabel and Printing checked, Permission reads 9. After Printing is
				// unchecked below it reads 1, so here the two boxes count 1 and 8.
				Assert.Equal("t|f|f|f|f|f|t|f|9", site.Db.Query(Permissions + "'Packer'"));
				Assert.Equal("0", site.Db.Query("SELECT count(*) FROM Roles WHERE RoleName = 'RoleGone'"));
				ClickCell(c, "grdRoles", "Packer");
				c.Press("cmdEdit");
				c.Press("cbPrinting");
				c.Fill("txRoleDescription", "Packs only");
				c.Click("cmdSave");
			}
			Assert.Equal("t|f|f|f|f|f|f|f|1", site.Db.Query(Permissions + "'Packer'"));
		}

		[Fact]
		public void UserAddedWithARole_CanLogIn()
		{
			site.Db.Query("INSERT INTO Roles (RoleName, Description, AddLabel) VALUES ('Clerk', 'Clerks', true)");
			using (var c = site.LoginAsAdmin())
			{
				c.Go("Users.aspx");
				// Approved is the last cell, rendered as a check box, and the seeded admin has it
				// checked.
				Assert.True(c.Driver.FindElement(By.XPath("//tr[td='admin']/td[last()]/input[@type='checkbox']")).Selected);
				c.Press("cmdAdd");
				c.Select("ddRolename", "Clerk");
				c.Press("cbApproved");
				c.Fill("txtUserID", "clerk", "txtPwd", "secret", "txtFname", "Carl", "txtLname", "Clerk", "txtOccupation", "Packing", "txtEmail", "carl@localhost");
				c.Click("cmdSave");
			}
			Assert.Equal("Carl|Clerk|Packing|secret|carl@localhost|t|Clerk",
				site.Db.Query("SELECT FirstName, LastName, Occupation, Password, Email, Approved, RoleName FROM Users JOIN UserRoles USING (UserName) WHERE UserName = 'clerk'"));
			// A fresh browser logs in with the new credentials. The test only checks that it lands
			// somewhere other than the login page.
			using (var c = site.LoginAs("clerk", "secret"))
				Assert.NotEqual("/Login.aspx", c.PagePath);
		}

		[Fact]
		public void UserEditedWithAnotherRole_AndAnotherDeleted_AreSaved()
		{
			// The expected 'pw' and 't' below come from AddUser, since the edit changes only the
			// last name and the role.
			site.Db.AddUser("useredit", "RoleOld", "");
			site.Db.AddUser("userdel", "RoleOld", "");
			using (var c = site.LoginAsAdmin())
			{
				c.Go("Users.aspx");
				ClickCell(c, "grdUser", "useredit");
				c.Press("cmdEdit");
				c.Select("ddRolename", "Admin");
				c.Fill("txtLname", "Edited");
				ClickCell(c, "grdUser", "userdel");
				c.Press("cmdDelete");
				c.Click("cmdSave");
			}
			// The LEFT JOIN would still list a user without a role row, so a single result line
			// shows that userdel is gone from Users.
			Assert.Equal("useredit|Edited|pw|t|Admin",
				site.Db.Query("SELECT UserName, LastName, Password, Approved, RoleName FROM Users LEFT JOIN UserRoles USING (UserName) WHERE UserName IN ('useredit', 'userdel')"));
		}

		[Theory, InlineData("Roles.aspx", "txRoleDescription", "role name"), InlineData("Users.aspx", "txtFname", "user name")]
		public void EmptyName_IsRefusedBeforeThePost(string page, string box, string name)
		{
			using (var c = site.LoginAsAdmin())
			{
				c.Go(page);
				c.AddRow(box, "Nameless");
				c.Press("cmdSave");
				Assert.Equal("Please enter the " + name + ".", c.Alert());
			}
			// One query sums both tables, so the same assertion serves both theory cases.
			Assert.Equal("0", site.Db.Query("SELECT (SELECT count(*) FROM Roles WHERE Description = 'Nameless') + (SELECT count(*) FROM Users WHERE FirstName = 'Nameless')"));
		}

		// Roles and Users lock Add, Edit and Save for every role but Admin; Products opens them to UpdateProduct.
		[Theory, InlineData("Roles.aspx", "grdRoles", false), InlineData("Users.aspx", "grdUser", false), InlineData("Products.aspx", "grdProduct", true)]
		public void NonAdmin_SeesNoIDColumn_AndTheButtonsItsRoleAllows(string page, string grid, bool enabled)
		{
			// UpdateProduct is the only permission, and the theory expects the buttons enabled on
			// Products.aspx alone.
			site.Db.AddUser("userproducts", "roleproducts", "UpdateProduct");
			using (var c = site.LoginAs("userproducts", "pw"))
			{
				c.Go(page);
				Assert.DoesNotContain("ID", c.Headers(grid));
				Assert.Equal(new[] { enabled, enabled, enabled }, new[] { c.Find("cmdAdd").Enabled, c.Find("cmdEdit").Enabled, c.Find("cmdSave").Enabled });
			}
		}
	}
}
