using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using Infragistics.WebUI.UltraWebGrid;
using Xunit;

namespace Grid.Tests
{
	// The grid as the browser gets it: the rendered page, with the grid's client script, run in
	// headless Chromium; what the script leaves in the hidden field is posted back.
	public class GridScriptTests
	{
		// Loads the page with the script inline, runs the user's steps, returns the hidden field.
		static string RunInBrowser(GridPage page, string steps)
		{
			string script;
			using (StreamReader reader = new StreamReader(typeof(UltraWebGrid).Assembly.GetManifestResourceStream("ig_WebGrid.js")))
				script = reader.ReadToEnd();
			string html = Regex.Replace(page.Html, "<script src=\"WebResource.axd[^\"]*\" type=\"text/javascript\"></script>", m => "<script>" + script + "</script>");
			html += "<pre id=\"posted\"></pre><script>" + steps +
				";document.getElementById('posted').textContent = document.getElementsByName('grd')[0].value;</script>";
			string file = Path.Combine(Path.GetTempPath(), "grid-" + Guid.NewGuid().ToString("N"));
			File.WriteAllText(file + ".html", html);
			try
			{
				// The DOM goes to a file (chromium's helper processes can outlive it and would keep
				// a pipe open), and the browser gets a profile of its own.
				ProcessStartInfo start = new ProcessStartInfo("sh", "-c \"chromium --headless --no-sandbox --disable-gpu --user-data-dir=" + file +
					".profile --dump-dom file://" + file + ".html < /dev/null > " + file + ".dom 2>/dev/null\"");
				start.UseShellExecute = false;
				using (Process chromium = Process.Start(start))
					Assert.True(chromium.WaitForExit(120000), "chromium did not finish");
				string dom = File.ReadAllText(file + ".dom");
				return HttpUtility.HtmlDecode(Regex.Match(dom, "<pre id=\"posted\">([^<]*)</pre>").Groups[1].Value);
			}
			finally
			{
				File.Delete(file + ".html");
				File.Delete(file + ".dom");
				try { Directory.Delete(file + ".profile", true); }
				catch (IOException) { } // a helper process may still write into it
			}
		}

		[Fact]
		public void RowsEditedAddedAndDeletedInTheBrowserReachTheServer()
		{
			GridPage first = GridPage.Run(p =>
			{
				if (!p.IsPostBack)
				{
					p.Grid.DataSource = GridJobTests.Customers(3);
					p.Grid.DataBind();
				}
				p.Grid.DisplayLayout.Bands[0].Columns.FromKey("KPIMode").Hidden = true;
			}, null);
			string posted = RunInBrowser(first,
				"var body = document.getElementById('grd_main').tBodies[0];" +
				"body.rows[1].cells[3].click();" +
				"var row = igGrid_activeRow('grd');" +
				"igGrid_setValue(row, 'Name', 'Re named & co'); igGrid_setValue(row, 'KPIMode', 'U');" +
				"row = igGrid_addRow('grd');" +
				"igGrid_setValue(row, 'KPIID', '0'); igGrid_setValue(row, 'KPIMode', 'A');" +
				"igGrid_setValue(row, 'Customer ID', 'C9'); igGrid_setValue(row, 'Name', igGrid_getValue(body.rows[2], 'Name'));" +
				"body.rows[0].click(); igGrid_deleteRow(igGrid_activeRow('grd'))");
			GridPage second = GridPage.Run(p => { }, first, "grd", posted);
			List<string> rows = new List<string>();
			foreach (UltraGridRow row in second.Grid.Rows)
				rows.Add(row.Cells.FromKey("KPIID").Value + "|" + row.Cells.FromKey("KPIMode").Value + "|" + row.Cells.FromKey("Name").Value);
			Assert.Equal(new[] { "2|U|Re named & co", "3||Name 3", "0|A|Name 3" }, rows);
		}
	}
}
