using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using Xunit;

namespace Grid.Tests
{
	// Runs requests in an ASP.NET application of its own (a folder with the page and bin/).
	public class SiteHost : MarshalByRefObject
	{
		public string Get(string page, string query)
		{
			StringWriter output = new StringWriter();
			HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, query, output));
			return output.ToString();
		}

		public void Stop() { HttpRuntime.UnloadAppDomain(); }
	}

	// The grid as a page's markup declares it, compiled by the ASP.NET page parser, and its
	// client script fetched from the URL the page names.
	public class GridSiteTests
	{
		const string Page = @"<%@ Page Language=""C#"" %>
<%@ Register TagPrefix=""igtbl"" Namespace=""Infragistics.WebUI.UltraWebGrid"" Assembly=""Infragistics.WebUI.UltraWebGrid"" %>
<script runat=""server"">
	void Page_Load(object sender, EventArgs e) {
		grd.DisplayLayout.Bands[0].Columns[0].Hidden = true; // as Users does before binding
		System.Data.DataTable table = new System.Data.DataTable();
		table.Columns.Add(""Name""); table.Columns.Add(""KPIID"", typeof(int));
		table.Rows.Add(""Ann"", 7);
		grd.DataSource = table; grd.DataBind();
	}
</script>
<html><body><form runat=""server"">
<igtbl:UltraWebGrid id=""grd"" runat=""server""><DisplayLayout AutoGenerateColumns=""false""><Bands><igtbl:UltraGridBand><Columns>
<igtbl:UltraGridColumn Key=""KPIID"" BaseColumnName=""KPIID"" /><igtbl:UltraGridColumn Key=""Name"" BaseColumnName=""Name"" HeaderText=""Customer"" />
</Columns></igtbl:UltraGridBand></Bands></DisplayLayout></igtbl:UltraWebGrid>
</form></body></html>";

		[Fact]
		public void MarkupColumnsAreBoundAndTheScriptIsServed()
		{
			string site = Path.Combine(Path.GetTempPath(), "grid-site-" + Guid.NewGuid().ToString("N"));
			string bin = Path.Combine(site, "bin");
			Directory.CreateDirectory(bin);
			SiteHost host = null;
			try
			{
				string here = Path.GetDirectoryName(typeof(GridSiteTests).Assembly.Location);
				foreach (string dll in Directory.GetFiles(here, "*.dll"))
					File.Copy(dll, Path.Combine(bin, Path.GetFileName(dll)));
				File.WriteAllText(Path.Combine(site, "grid.aspx"), Page);
				host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", site);

				string html = host.Get("grid.aspx", "");
				Assert.Contains("<th id=\"grdc_0_0\" style=\"display:none\">KPIID</th><th id=\"grdc_0_1\">Customer</th>", html);
				Assert.Contains("<td id=\"grdrc_0_0\" style=\"display:none\">7</td><td id=\"grdrc_0_1\">Ann</td>", html);

				string script = Regex.Match(html, "<script src=\"/WebResource.axd\\?([^\"]*)\"").Groups[1].Value;
				Assert.Contains("function igGrid_init(", host.Get("WebResource.axd", HttpUtility.HtmlDecode(script)));
			}
			finally
			{
				if (host != null)
					host.Stop();
				Directory.Delete(site, true);
			}
		}
	}
}
