/*
 * Runs a GridPage through one or two in-process requests: a GET whose load handler binds a
 * customer DataSet, then a post-back that carries the first response's view state and, optionally,
 * the grid's hidden field of StateChange entries. Changes builds that hidden field, and Read
 * flattens every row into a "KPIID|KPIMode|Customer ID|Name" string so a whole grid is compared in
 * one assertion. The handlers bind only when the request is not a post-back, so any row or layout
 * seen on the second request must come back from view state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Infragistics.WebUI.UltraWebGrid;
using Xunit;

namespace Grid.Tests
{
	// The grid as the site's pages use it: bound to a DataSet, read back by column key, changed on
	// the client and posted back, paged, and set up in InitializeLayout.
	public class GridJobTests
	{
		/// <summary>
		/// Each row has KPIMode null, so Read shows that column empty. For example, count 3 gives
		/// (1, null, "C1", "Name 1") through (3, null, "C3", "Name 3"), and "Customer ID" is a key
		/// with a space in it.
		/// </summary>
		internal static DataSet Customers(int count)
		{
			DataTable table = new DataTable("Customer");
			table.Columns.Add("KPIID", typeof(int));
			table.Columns.Add("KPIMode", typeof(string));
			table.Columns.Add("Customer ID", typeof(string));
			table.Columns.Add("Name", typeof(string));
			for (int i = 1; i <= count; i++)
				table.Rows.Add(i, null, "C" + i, "Name " + i);
			DataSet set = new DataSet();
			set.Tables.Add(table);
			return set;
		}

		static void BindOnFirstLoad(GridPage page)
		{
			// Without this guard a post-back would rebind and replace rows restored from view
			// state, and the posted changes would be lost.
			if (!page.IsPostBack)
			{
				page.Grid.DataSource = Customers(3);
				page.Grid.DataBind();
			}
		}

		// The client's hidden field: the StateChange list, escaped as the client script sends it.
		static string[] Changes(GridPage page, params string[] changes)
		{
			string xml = "";
			// Arguments are taken three at a time as Type, Level, Value, and an incomplete
			// trailing group is dropped by the i + 2 bound.
			for (int i = 0; i + 2 < changes.Length; i += 3)
				xml += "<StateChange Type=\"" + changes[i] + "\" Level=\"" + changes[i + 1] + "\" Value=\"" + changes[i + 2] + "\"></StateChange>";
			// This gives one name/value pair for Run: the client ID with "_" turned into "x", then
			// the escaped XML, which Run URL-encodes once more.
			return new[] { page.Grid.ClientID.Replace("_", "x"), Uri.EscapeDataString(xml) };
		}

		// The pages' save loop: every row's cells read by key.
		static List<string> Read(UltraWebGrid grid)
		{
			List<string> rows = new List<string>();
			// A null cell value concatenates as nothing, so row 1 reads "1||C1|Name 1".
			foreach (UltraGridRow row in grid.Rows)
				rows.Add(row.Cells.FromKey("KPIID").Value + "|" + row.Cells.FromKey("KPIMode").Value + "|" +
					row.Cells.FromKey("Customer ID").Value + "|" + row.Cells.FromKey("Name").Value);
			return rows;
		}

		[Fact]
		public void BoundRowsAreReadBackByColumnKey()
		{
			GridPage page = GridPage.Run(BindOnFirstLoad, null);
			Assert.Equal(new[] { "1||C1|Name 1", "2||C2|Name 2", "3||C3|Name 3" }, Read(page.Grid));
			Assert.Equal("KPIID", page.Grid.DisplayLayout.Bands[0].Columns[0].Key);
		}

		[Fact]
		public void HiddenFirstColumnShowsInLayout()
		{
			GridPage page = GridPage.Run(p => { BindOnFirstLoad(p); p.Grid.DisplayLayout.Bands[0].Columns[0].Hidden = true; }, null);
			Assert.True(page.Grid.DisplayLayout.Bands[0].Columns[0].Hidden);
			Assert.False(page.Grid.DisplayLayout.Bands[0].Columns[1].Hidden);
		}

		[Fact]
		public void RowsAndLayoutSurviveAPostBackWithoutRebinding()
		{
			GridPage first = GridPage.Run(p => { BindOnFirstLoad(p); p.Grid.DisplayLayout.Bands[0].Columns[0].Hidden = true; }, null);
			GridPage second = GridPage.Run(BindOnFirstLoad, first);
			Assert.True(second.IsPostBack);
			Assert.Equal(Read(first.Grid), Read(second.Grid));
			Assert.True(second.Grid.DisplayLayout.Bands[0].Columns[0].Hidden);
		}

		[Fact]
		public void PostedChangesLeaveTheRowsTheSaveLoopReads()
		{
			List<object> batched = new List<object>();
			Action<GridPage> load = p =>
			{
				BindOnFirstLoad(p);
				p.Grid.UpdateRowBatch += (s, e) => batched.Add(e.Row.Cells.FromKey("Customer ID").Value);
			};
			GridPage first = GridPage.Run(load, null);
			// Levels read as row_column: "0_1" and "0_3" are KPIMode and Name of row 0, "1"
			// deletes the C2 row, and the cells at "2_*" fill the added row.
			GridPage second = GridPage.Run(load, first, Changes(first,
				"ChangedCells", "0_1", "U",
				"ChangedCells", "0_3", "Renamed",
				"DeletedRows", "1", "",
				"AddedRows", "2", "",
				"ChangedCells", "2_0", "0",
				"ChangedCells", "2_1", "A",
				"ChangedCells", "2_2", "C9",
				"ChangedCells", "2_3", "New"));
			// C2 is gone, C1 carries both edits, and the added row comes last.
			Assert.Equal(new[] { "1|U|C1|Renamed", "3||C3|Name 3", "0|A|C9|New" }, Read(second.Grid));
			Assert.Equal(DataChanged.Added, second.Grid.Rows[2].DataChanged);
			// UpdateRowBatch is expected only for the edited C1 row and the added C9 row. It is
			// not raised for the untouched C3 row or the deleted C2 row.
			Assert.Equal(new object[] { "C1", "C9" }, batched);
		}

		[Fact]
		public void PagingMovesTheCurrentPageAndRaisesPageIndexChanged()
		{
			List<int> raised = new List<int>();
			Action<GridPage> load = p =>
			{
				// This is set on every request, before binding. With 25 rows the first page holds
				// 10.
				p.Grid.DisplayLayout.Pager.AllowPaging = true;
				p.Grid.PageIndexChanged += (s, e) =>
				{
					// as AuditLog does
					raised.Add(e.NewPageIndex);
					// The handler sets the index itself and rebinds, so the new page's rows come
					// from a fresh bind.
					p.Grid.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
					p.Grid.DataSource = Customers(25);
					p.Grid.DataBind();
				};
				if (!p.IsPostBack)
				{
					p.Grid.DataSource = Customers(25);
					p.Grid.DataBind();
				}
			};
			GridPage first = GridPage.Run(load, null);
			Assert.Equal(10, first.Grid.Rows.Count);
			GridPage second = GridPage.Run(load, first, Changes(first, "PageChanged", "", "2"));
			Assert.Equal(new[] { 2 }, raised);
			Assert.Equal(2, second.Grid.DisplayLayout.Pager.CurrentPageIndex);
			// Page index 2 starts at KPIID 11, so pages count from 1 at 10 rows each: page 2 holds
			// rows 11 to 20.
			Assert.Equal("11", second.Grid.Rows[0].Cells.FromKey("KPIID").Value.ToString());
		}

		[Fact]
		public void InitializeLayoutRunsOnBindAndItsColumnTypeSticks()
		{
			int runs = 0;
			Action<GridPage> load = p =>
			{
				// as Users does
				p.Grid.InitializeLayout += (s, e) =>
				{
					runs++;
					// FromKey finds "Approved" only because the bind adds that column.
					p.Grid.DisplayLayout.Bands[0].Columns.FromKey("Approved").Type = ColumnType.CheckBox;
				};
				if (!p.IsPostBack)
				{
					DataSet set = Customers(2);
					set.Tables[0].Columns.Add("Approved", typeof(bool));
					p.Grid.DataSource = set;
					p.Grid.DataBind();
				}
			};
			GridPage first = GridPage.Run(load, null);
			// The handler runs once, on the bound GET. The post-back never binds.
			Assert.Equal(1, runs);
			GridPage second = GridPage.Run(load, first);
			// The post-back never binds or runs the handler, so CheckBox here must have been
			// restored from view state.
			Assert.Equal(ColumnType.CheckBox, second.Grid.DisplayLayout.Bands[0].Columns.FromKey("Approved").Type);
		}
	}
}
