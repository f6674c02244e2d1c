/*
 * Runs create, list, update and delete for customers, departments, products and categories through
 * their DB classes against the shared database fixture. Results are read by the column titles the
 * listings return. Each test uses its own codes, so rows left by other tests in the same database
 * do not match. The category test also checks that categories are listed apart from customer
 * products.
 */
using System.Data;
using LabelAssist;
using Xunit;

namespace Data.Tests
{
	// Customers, departments, products and categories, as their grid pages save and list them.
	[Collection("Database")]
	public class MasterDataTests
	{
		[Fact]
		public void CustomersAreCreatedListedUpdatedAndDeleted()
		{
			DBCustomer.CreateNewCustomer("C100", "Acme");
			// The key column is titled "Customer ID", with a space. KPIID comes first and KPIMode
			// is DBNull, the same layout as the label listing.
			DataRow row = DatabaseFixture.Row(DBCustomer.DS_GetAllCustomer(), "Customer ID", "C100");
			Assert.Equal("KPIID", row.Table.Columns[0].ColumnName);
			Assert.Equal(System.DBNull.Value, row["KPIMode"]);
			Assert.Equal("Acme", row["Name"]);
			// GetCustomers returns codes only, so the check is on C100 and not on the name.
			Assert.Contains("C100", DBCustomer.GetCustomers());

			DBCustomer.UpdateCustomer("C100", "Acme Ltd");
			Assert.Equal("Acme Ltd", DatabaseFixture.Row(DBCustomer.DS_GetAllCustomer(), "Customer ID", "C100")["Name"]);

			DBCustomer.DeleteCustomer("C100");
			Assert.DoesNotContain("C100", DBCustomer.GetCustomers());
		}

		[Fact]
		public void DepartmentsAreCreatedListedUpdatedAndDeleted()
		{
			DBDepartment.CreateNewDepartment("D100", "Pharmacy");
			// The department listing reuses the "Customer ID" title for the department code.
			DataRow row = DatabaseFixture.Row(DBDepartment.DS_GetAllDepartment(), "Customer ID", "D100");
			Assert.Equal("Pharmacy", row["Name"]);
			Assert.Contains("D100", DBDepartment.GetDepartment());

			DBDepartment.UpdateDepartment("D100", "Lab");
			Assert.Equal("Lab", DatabaseFixture.Row(DBDepartment.DS_GetAllDepartment(), "Customer ID", "D100")["Name"]);

			DBDepartment.DeleteDepartment("D100");
			Assert.DoesNotContain("D100", DBDepartment.GetDepartment());
		}

		[Fact]
		public void ProductsAreCreatedListedUpdatedAndDeleted()
		{
			// The trailing false matches the flag passed to GetProductsForCust below; the category
			// test passes true in both places.
			DBProdcuts.CreateNewProduct("P100", "C200", "Syrup", "syrup", false);
			DataRow row = DatabaseFixture.Row(DBProdcuts.DS_GetAllProdcuts(), "ProductID", "P100");
			Assert.Equal("KPIID", row.Table.Columns[0].ColumnName);
			Assert.Equal("C200", row["CustID"]);
			Assert.Equal("syrup", row["Label"]);
			// Exactly one code is expected, so customer C200 must have no other products in the
			// database.
			Assert.Equal(new[] { "P100" }, DBProdcuts.GetProductsForCust("C200", false));

			// Products are updated and deleted through methods named for customers; both take the
			// product code first, then the customer code.
			DBProdcuts.UpdateCustomer("P100", "C200", "Cough syrup", "syrup2", false);
			row = DatabaseFixture.Row(DBProdcuts.DS_GetAllProdcuts(), "ProductID", "P100");
			Assert.Equal("Cough syrup", row["Description"]);

			DBProdcuts.DeleteCustomer("P100", "C200");
			Assert.Empty(DBProdcuts.GetProductsForCust("C200", false));
		}

		[Fact]
		public void CategoriesAreDepartmentProductsApartFromCustomerProducts()
		{
			// A category is stored with its department code, and that code comes back in the
			// CustID column.
			DBCategory.CreateNewCategory("CAT1", "D200", "Vials", "vial", true);
			DataRow row = DatabaseFixture.Row(DBCategory.DS_GetAllCategory(), "ProductID", "CAT1");
			Assert.Equal("D200", row["CustID"]);
			// The category is left out of the product listing and shows up in DS_GetProdCategory
			// instead.
			Assert.Null(DatabaseFixture.Row(DBProdcuts.DS_GetAllProdcuts(), "ProductID", "CAT1"));
			Assert.NotNull(DatabaseFixture.Row(DBProdcuts.DS_GetProdCategory(), "ProductID", "CAT1"));
			Assert.Equal(new[] { "CAT1" }, DBCategory.GetCategoryForDepeartment("D200", true));
			// GetCategoryLabels returns the label column rather than the codes, so the label
			// change to vial2 below shows up here.
			Assert.Equal(new[] { "vial" }, DBCategory.GetCategoryLabels("D200", true));

			DBCategory.UpdateCategory("CAT1", "D200", "Vials", "vial2", true);
			Assert.Equal(new[] { "vial2" }, DBCategory.GetCategoryLabels("D200", true));

			DBCategory.DeleteCategory("CAT1", "D200");
			Assert.Empty(DBCategory.GetCategoryForDepeartment("D200", true));
		}
	}
}
