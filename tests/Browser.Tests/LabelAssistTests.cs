/*
 * Seeds each test's own customer through SQL, drives LabelAssist.aspx as the admin in Chrome, and
 * checks either the grid's text or the Labels table. Each test uses distinct customer IDs because
 * every test shares the one site and database of the Site collection. Setup's RETURNING ID yields
 * one ID per inserted label, one per line, and the tests use those IDs to predict grid rows and
 * the next assigned ID.
 */
using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace Browser.Tests
{
	/// <summary>LabelAssist.aspx, the label page: a customer's labels, editing them, printing one.</summary>
	[Collection("Site")]
	public class LabelAssistTests
	{
		readonly SiteFixture site;

		public LabelAssistTests(SiteFixture site) { this.site = site; }

		// A customer with two products and two labels; returns the labels' IDs.
		string[] Setup(string cust)
		{
			// After the split, element 0 is the Aspirin label's ID and element 1 is the Ibuprofen
			// label's ID.
			return site.Db.Query("INSERT INTO Customers (CustID, Name) VALUES ('" + cust + "', 'Pharma " + cust + "');"
				+ "INSERT INTO Products (ProductID, CustID, Description, Label) VALUES ('" + cust + "P1', '" + cust + "', 'One', 'Vial.lwl'), ('" + cust + "P2', '" + cust + "', 'Two', 'Carton.lwl');"
				+ "INSERT INTO Labels (CustID, ProductID, Description, NDC, Quantity, Misc) VALUES ('" + cust + "', '" + cust + "P1', 'Aspirin 100mg', '1234-5678', '100', ''),"
				+ " ('" + cust + "', '" + cust + "P2', 'Ibuprofen 200mg', '2345-6789', '50', 'old') RETURNING ID").Split('\n');
		}

		[Fact]
		public void ChosenCustomer_ShowsOnlyItsLabels()
		{
			string[] first = Setup("LA1"), second = Setup("LA2");
			using (var c = site.LoginAsAdmin())
			{
				c.Go("LabelAssist.aspx");
				c.Select("ddCustID", "LA2");
				// Each row reads ID|product|description|NDC|quantity|misc, so the first label's
				// empty Misc leaves that row ending in '|'.
				Assert.Equal(new[] { second[0] + "|LA2P1|Aspirin 100mg|1234-5678|100|", second[1] + "|LA2P2|Ibuprofen 200mg|2345-6789|50|old" }, c.Rows("grdLLMEntry"));
				c.Select("ddCustID", "LA1");
				// Switching back must replace the rows, so the first row carries LA1's own ID.
				Assert.Equal(first[0] + "|LA1P1|Aspirin 100mg|1234-5678|100|", c.Rows("grdLLMEntry")[0]);
			}
		}

		[Fact]
		public void LabelsAddedEditedAndDeleted_AreSaved()
		{
			string[] ids = Setup("LB");
			using (var c = site.LoginAsAdmin())
			{
				c.Go("LabelAssist.aspx");
				c.Select("ddCustID", "LB");
				c.Press("cmdAdd");
				c.Select("ddProductID", "LBP2");
				c.Fill("txtDescription", "Paracetamol 500mg", "txtNDC", "3456-7890", "txtQuantity", "20", "txtMisc", "new");
				c.EditRow("grdLLMEntry", "Aspirin 100mg", "txtDescription", "Aspirin 300mg");
				c.DeleteRow("grdLLMEntry", "Ibuprofen 200mg");
				c.Click("cmdSave");
			}
			// The added label is expected to take the ID after the last seeded one: seeded IDs 7
			// and 8 give Paracetamol 9. The deleted Ibuprofen row must be gone.
			Assert.Equal(ids[0] + "|LBP1|Aspirin 300mg|1234-5678|100|\n" + (int.Parse(ids[1]) + 1) + "|LBP2|Paracetamol 500mg|3456-7890|20|new",
				site.Db.Query("SELECT ID, ProductID, Description, NDC, Quantity, Misc FROM Labels WHERE CustID = 'LB' ORDER BY ID"));
		}

		[Fact]
		public void LabelWithoutProduct_IsRefusedBeforeThePost()
		{
			site.Db.Query("INSERT INTO Customers (CustID, Name) VALUES ('LN', 'No products')");
			using (var c = site.LoginAsAdmin())
			{
				c.Go("LabelAssist.aspx");
				c.Select("ddCustID", "LN");
				c.AddRow("txtDescription", "Orphan");
				c.Click("cmdSave");
				Assert.Equal("Please enter the product ID.", c.Alert());
				// The alert comes before any post, so no label may have reached the table.
				Assert.Equal("0", site.Db.Query("SELECT count(*) FROM Labels WHERE CustID = 'LN'"));
			}
		}

		[Fact]
		public void Print_OpensThePrintPageWithTheClickedLabel()
		{
			Setup("LP");
			using (var c = site.LoginAsAdmin())
			{
				c.Go("LabelAssist.aspx");
				c.Select("ddCustID", "LP");
				c.Press("cmdPrint");
				// Printing with no row selected only raises an alert. Printing works once a row is
				// clicked.
				Assert.Equal("Please select a row first.", c.Alert());
				c.ClickRow("grdLLMEntry", "Ibuprofen 200mg");
				c.Press("cmdPrint");
				// The print page opens in another window, so the driver switches to the newest
				// handle before reading labels.
				c.Driver.SwitchTo().Window(c.Driver.WindowHandles.Last());
				c.WaitFor("lblDescription");
				Assert.Equal("/PrintLabel.aspx", c.PagePath);
				Assert.Equal(new[] { "Ibuprofen 200mg", "2345-6789", "50" }, new[] { c.Find("lblDescription").Text, c.Find("lblNDC").Text, c.Find("lblQty").Text });
			}
		}
	}
}
