/*
 * Exercises the label, internal label and message log tables against the database that the shared
 * "Database" collection fixture starts, calling the data classes directly rather than through
 * pages. The label tests use their own customer and department codes (C300, C400, D500), so tests
 * sharing the one database do not find each other's rows. Rows are looked up with
 * DatabaseFixture.Row, which compares trimmed text. Each KPIID read back then selects the row to
 * update or delete.
 */
using System.Data;
using LabelAssist;
using Xunit;

namespace Data.Tests
{
	// Labels, internal labels and the message log, as LabelAssist, DynamicLabel and AuditLog use them.
	[Collection("Database")]
	public class LabelTests
	{
		/// <summary>
		/// Goes through the column's text, so any numeric column type works; a DBNull KPIID gives
		/// an empty string and int.Parse throws.
		/// </summary>
		static int Id(DataRow row) { return int.Parse(row["KPIID"].ToString()); }

		[Fact]
		public void LabelsAreCreatedListedUpdatedAndDeleted()
		{
			DBLabel.CreateNewLabel("C300", "P300", "Tablets 10mg", "12345-678", "30", "keep dry");
			DataRow row = DatabaseFixture.Row(DBLabel.DS_GetLabels("C300", "P300"), "ProductID", "P300");
			Assert.Equal("KPIID", row.Table.Columns[0].ColumnName);
			// KPIMode exists as a column but holds DBNull for a stored row; the grid tests set it
			// to values such as 'U' or 'A' only on the client.
			Assert.Equal(System.DBNull.Value, row["KPIMode"]);
			Assert.Equal("Tablets 10mg", row["Description"]);
			Assert.Equal("30", row["Quantity"]);
			// The listing filters on product as well as customer: asking for P301 must not return
			// the P300 row.
			Assert.Null(DatabaseFixture.Row(DBLabel.DS_GetLabels("C300", "P301"), "ProductID", "P300"));

			// The KPIID read back from the listing picks the row to change.
			DBLabel.UpdateLabel("C300", "P300", "Tablets 20mg", "12345-678", "60", "", Id(row));
			row = DatabaseFixture.Row(DBLabel.DS_GetLabels("C300", "P300"), "ProductID", "P300");
			Assert.Equal("Tablets 20mg", row["Description"]);
			Assert.Equal("60", row["Quantity"]);

			DBLabel.DeleteLabel("C300", "P300", Id(row)); // argument order as LabelAssist.aspx passes it
			Assert.Null(DatabaseFixture.Row(DBLabel.DS_GetLabels("C300", "P300"), "ProductID", "P300"));
		}

		[Fact]
		public void SqlLabelReadsTheLabelList()
		{
			DBLabel.CreateNewLabel("C400", "P400", "Drops", "999", "1", "");
			// GetLabels takes no filter, so the P400 row is found among the labels of every other
			// test.
			DataSet ds = new SQLHelper.SQLLabel().GetLabels();
			Assert.NotNull(DatabaseFixture.Row(ds, "ProductID", "P400"));
		}

		[Fact]
		public void InternalLabelsAreCreatedListedUpdatedAndDeleted()
		{
			DBLabel.CreateNewInternalLabel("D500", "CAT5", "lot=1;");
			DBLabel.CreateNewInternalLabel("D500", "CAT6", "other");
			DataSet ds = DBLabel.DS_GetInternalLabels("D500", "CAT5");
			// CAT6 belongs to the same department but must not appear under CAT5, so exactly one
			// row is expected.
			Assert.Single(ds.Tables[0].Rows);
			DataRow row = DatabaseFixture.Row(ds, "Values", "lot=1;");
			Assert.Equal("KPIID", row.Table.Columns[0].ColumnName);

			DBLabel.UpdateInternalLabel("D500", "CAT5", "lot=2;", Id(row));
			Assert.NotNull(DatabaseFixture.Row(DBLabel.DS_GetInternalLabels("D500", "CAT5"), "Values", "lot=2;"));

			// Internal labels are deleted by KPIID alone, unlike labels, which also take customer
			// and product codes.
			DBLabel.DeleteInternalLabel(Id(row));
			Assert.Empty(DBLabel.DS_GetInternalLabels("D500", "CAT5").Tables[0].Rows);
		}

		[Fact]
		public void MessageLogIsWrittenAndReadByTypeAndAll()
		{
			var log = new MessageLog { Module = "LOFT", LogType = MessageLogType.Product, UserName = "admin", Message = "NewProduct:P1", Authentication = "True" };
			Assert.True(DBMessageLog.CreateMessageLog(log));
			log.LogType = MessageLogType.Role;
			log.Message = "NewRole:R1";
			log.UserAgent = null;	// a request without a User-Agent header
			Assert.True(DBMessageLog.CreateMessageLog(log));

			// The type filter is the enum's integer value; only Product entries may come back, so
			// the Role message must be absent.
			DataSet products = DBMessageLog.DS_GetMsgLog((int)MessageLogType.Product);
			Assert.NotNull(DatabaseFixture.Row(products, "Msg", "NewProduct:P1"));
			Assert.Null(DatabaseFixture.Row(products, "Msg", "NewRole:R1"));
			// -1 selects every log type, so both entries written above come back.
			DataSet all = DBMessageLog.DS_GetMsgLog(-1);
			Assert.NotNull(DatabaseFixture.Row(all, "Msg", "NewProduct:P1"));
			Assert.NotNull(DatabaseFixture.Row(all, "Msg", "NewRole:R1"));
		}
	}
}
