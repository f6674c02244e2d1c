/*
 * Calls the site's data and security classes directly against the databases started by
 * DatabaseFixture, in the order the pages would, and asserts on what reads return after each
 * write. Every test shares one database across the collection, so each test uses its own names and
 * relies on the seeded admin user and Admin role.
 */
using System.Data;
using System.Data.SqlClient;
using System.Security.Principal;
using LabelAssist;
using Xunit;

namespace Data.Tests
{
	// Login, principal, password change, roles, users and the existence checks, as the pages call them.
	[Collection("Database")]
	public class SecurityTests
	{
		[Fact]
		public void CredentialsAreCheckedAgainstTheUser()
		{
			var security = new SecurityManager();
			Assert.True(security.Authenticate("admin", "admin"));
			Assert.False(security.Authenticate("admin", "wrong"));
		}

		[Fact]
		public void PrincipalCarriesNamesAndRolesAndTheRoleGivesPermissions()
		{
			// Only the user name goes in. The first and last names and the roles checked below
			// come back from the database.
			CustomPrincipal principal = new SecurityManager().ConstructCustomPrincipal(new GenericIdentity("admin", "Forms"));
			var identity = (CustomIdentity)principal.Identity;
			Assert.Equal("Site", identity.FirstName);
			Assert.Equal("Administrator", identity.LastName);
			Assert.True(principal.IsInRole("Admin"));

			Permission perm = DBSecurity.GetRolePermission(identity.Roles[0]);
			Assert.True(perm.IsAdmin);
			Assert.True(perm.AddLabel && perm.AddCustomer && perm.AddProduct && perm.Printing
				&& perm.UpdateLabel && perm.UpdateCustomer && perm.UpdateProduct && perm.LPSStatus);
			// An unknown role yields null rather than a Permission with everything false.
			Assert.Null(DBSecurity.GetRolePermission("NoSuchRole"));
		}

		[Fact]
		public void PasswordChangeReplacesTheOldPassword()
		{
			DBUser.CreateNewUser("pwduser", "Pat", "Word", "Clerk", "old", "p@x", true);
			DBSecurity.ChangePasswordForLoggedOnUser("pwduser", "new");
			Assert.True(DBSecurity.ValidUser("pwduser", "new"));
			Assert.False(DBSecurity.ValidUser("pwduser", "old"));
			// the change allows 50 characters, so the login must take as many
			DBSecurity.ChangePasswordForLoggedOnUser("pwduser", "a-longer-pass-phrase-of-32-chars");
			Assert.True(DBSecurity.ValidUser("pwduser", "a-longer-pass-phrase-of-32-chars"));
		}

		[Fact]
		public void RolesAreCreatedListedUpdatedAndDeleted()
		{
			var perm = new Permission { AddLabel = true, Printing = true };
			DBSecurity.CreateNewRole("Clerk", "prints labels", perm);
			DataRow row = DatabaseFixture.Row(DBSecurity.DS_GetAllRoles(), "RoleName", "Clerk");
			// Role listings lead with a KPIID column holding a non-zero value, and KPIMode is
			// null.
			Assert.Equal("KPIID", row.Table.Columns[0].ColumnName);
			Assert.NotEqual("0", row["KPIID"].ToString());
			Assert.Equal(System.DBNull.Value, row["KPIMode"]);
			Assert.Equal("prints labels", row["Description"]);
			Assert.True((bool)row["Printing"]);
			Permission read = DBSecurity.GetRolePermission("Clerk");
			Assert.True(read.AddLabel && read.Printing);
			Assert.False(read.IsAdmin || read.AddCustomer || read.UpdateProduct);

			// UpdateRole replaces the whole permission set: Printing, set at creation but absent
			// from the new Permission, reads false afterwards.
			DBSecurity.UpdateRole("Clerk", "edits labels", new Permission { UpdateLabel = true });
			read = DBSecurity.GetRolePermission("Clerk");
			Assert.True(read.UpdateLabel);
			Assert.False(read.Printing);

			DBSecurity.DeleteRole("Clerk");
			Assert.Null(DatabaseFixture.Row(DBSecurity.DS_GetAllRoles(), "RoleName", "Clerk"));
		}

		[Fact]
		public void UsersAreCreatedListedUpdatedAndDeleted()
		{
			// Viewer has no permissions and exists so the new user can be given a real role.
			DBSecurity.CreateNewRole("Viewer", "", new Permission());
			DBUser.CreateNewUser("jdoe", "John", "Doe", "Clerk", "pw", "j@x", false);
			DBUser.CreateNewUserRole("jdoe", "Viewer");
			DataRow row = DatabaseFixture.Row(DBUser.DS_GetUsers(), "UserName", "jdoe");
			Assert.Equal("KPIID", row.Table.Columns[0].ColumnName);
			Assert.Equal(System.DBNull.Value, row["KPIMode"]);
			Assert.Equal("Viewer", row["Rolename"]);
			// Approved is turned to text and parsed with Convert.ToBoolean, which accepts only
			// True or False in any case.
			Assert.False(System.Convert.ToBoolean(row["Approved"].ToString()));
			Assert.False(DBSecurity.ValidUser("jdoe", "pw")); // not approved yet

			DBUser.UpdateUser("jdoe", "Jane", "Doe", "Lead", "pw", "j@x", true);
			// The role is swapped, not added: GetUserRoles lists Admin alone.
			DBUser.UpdateUserRole("jdoe", "Admin");
			row = DatabaseFixture.Row(DBUser.DS_GetUsers(), "UserName", "jdoe");
			Assert.Equal("Jane", row["FirstName"]);
			Assert.Equal("Admin", row["Rolename"]);
			Assert.True(DBSecurity.ValidUser("jdoe", "pw"));
			Assert.Equal(new[] { "Admin" }, DBSecurity.GetUserRoles("jdoe"));

			DBUser.DeleteUser("jdoe");
			Assert.Null(DatabaseFixture.Row(DBUser.DS_GetUsers(), "UserName", "jdoe"));
		}

		[Fact]
		public void ExistenceChecksAnswerTheAsyncTaskHandler()
		{
			DBCustomer.CreateNewCustomer("EXIST", "Exists Inc");
			DBDepartment.CreateNewDepartment("EXISTD", "Exists Dept");
			// Built with all four constructor arguments null. CheckMaster takes a kind and a value
			// ('user;password' for pwd) and answers with the text True or False.
			var check = new AsyncRequestResult(null, null, null, null);
			Assert.Equal("True", check.CheckMaster("pwd", "admin;admin"));
			Assert.Equal("False", check.CheckMaster("pwd", "admin;nope"));
			Assert.Equal("True", check.CheckMaster("role", "Admin"));
			Assert.Equal("False", check.CheckMaster("role", "Nobody"));
			Assert.Equal("True", check.CheckMaster("user", "admin"));
			Assert.Equal("False", check.CheckMaster("user", "nobody"));
			Assert.Equal("True", check.CheckMaster("customer", "EXIST"));
			// Each ID answers True only for the kind it was created as, so customers and
			// departments are looked up separately.
			Assert.Equal("False", check.CheckMaster("customer", "EXISTD"));
			Assert.Equal("True", check.CheckMaster("department", "EXISTD"));
			Assert.Equal("False", check.CheckMaster("department", "EXIST"));
		}

		[Fact]
		public void SqlErrorSurfacesAsSqlException()
		{
			DBCustomer.CreateNewCustomer("DUP", "First");
			// The second insert of the same CustID fails in the database, and the error arrives as
			// a SqlException with severity class 16 and a duplicate key message.
			var e = Assert.Throws<SqlException>(() => DBCustomer.CreateNewCustomer("DUP", "Second"));
			Assert.Contains("duplicate key", e.Message);
			Assert.Equal(16, e.Class);
		}
	}
}
