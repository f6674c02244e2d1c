/*
 * Exercises the Infragistics grid exporter and combo outside a web server. The exporter's
 * constructor is expected to throw LicenseException. For the combo, ComboPage.Run renders the
 * bound page, RunInBrowser gives that HTML plus the library's embedded scripts to headless
 * Chromium and reads the combo's hidden field, and a second Run with the first page and that value
 * replays the postback, where the handler records the picked row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI.UltraWebGrid.ExcelExport;
using Infragistics.WebUI.WebCombo;
using Xunit;

namespace Combo.Tests
{
	public class ExcelExporterTests
	{
		[Fact]
		public void ConstructingTheExporterIsRefusedByTheLicenceCheck()
		{
			Assert.Throws<LicenseException>(() => new UltraWebGridExcelExporter());
		}
	}

	public class WebComboTests
	{
		/// <summary>
		/// The text and value fields are set on every load, but the table is bound only when the
		/// page is not a postback.
		/// </summary>
		static void Bind(ComboPage page)
		{
			page.Combo.DataTextField = "Name";
			page.Combo.DataValueField = "Id";
			if (page.IsPostBack)
				return;
			DataTable table = new DataTable();
			table.Columns.Add("Id", typeof(int));
			table.Columns.Add("Name", typeof(string));
			table.Rows.Add(1, "Alpha");
			table.Rows.Add(2, "Beta");
			table.Rows.Add(3, "Gamma");
			page.Combo.DataSource = table;
			page.Combo.DataBind();
		}

		[Fact]
		public void ARowPickedInTheDropDownIsPostedBackAndRaisesSelectedRowChanged()
		{
			UltraGridRow picked = null;
			Action<ComboPage> onLoad = p =>
			{
				Bind(p);
				p.Combo.SelectedRowChanged += (sender, e) => picked = e.Row;
			};
			ComboPage first = ComboPage.Run(onLoad, null);
			string dropDown = first.Html.Substring(first.Html.IndexOf("id='Combo1_container'"));
			// Three bound rows render as three row elements inside the drop-down container.
			Assert.Equal(3, Regex.Matches(dropDown, "<tr id=\"Combo1xGridr_").Count);

			string posted = RunInBrowser(first.Html,
				"igcmbo_onmousedown(null, 'Combo1'); igcmbo_combos['Combo1'].rows[1].click();");
			// The hidden field holds row index and text joined by '|'. Index 1 is Beta, whose Id
			// of 2 is checked as DataValue below.
			Assert.Equal("1|Beta", posted);

			ComboPage second = ComboPage.Run(onLoad, first, "Combo1", posted);
			Assert.NotNull(picked);
			Assert.Equal(1, picked.Index);
			Assert.Equal(2, second.Combo.DataValue);
			Assert.Equal("Beta", second.Combo.DisplayValue);
		}

		// Runs the page in headless Chromium with the two client scripts inline (the form is not
		// submitted), then the steps; returns what the combo's hidden field holds.
		static string RunInBrowser(string page, string steps)
		{
			string scripts = Resource(typeof(UltraWebGrid), "ig_WebGrid.js") + Resource(typeof(WebCombo), "ig_webcombo3_1.js");
			// The WebResource.axd script tags are removed because no server answers them, and the
			// scripts are inlined in their place. Form submit becomes a no-op, so the page stays
			// loaded while the steps run.
			string html = "<script>" + scripts + "HTMLFormElement.prototype.submit = function () {};</script>" +
				Regex.Replace(page, "<script[^>]*src=\"WebResource.axd[^>]*></script>", "") +
				"<pre id=\"posted\"></pre><script>" + steps + ";document.getElementById('posted').textContent = document.getElementById('Combo1').value;</script>";
			string file = Path.Combine(Path.GetTempPath(), "combo-" + Guid.NewGuid().ToString("N") + ".html");
			File.WriteAllText(file, html);
			try
			{
				ProcessStartInfo start = new ProcessStartInfo("chromium", "--headless --no-sandbox --disable-gpu --dump-dom file://" + file);
				start.UseShellExecute = false;
				start.RedirectStandardOutput = true;
				start.RedirectStandardError = true;
				using (Process chromium = Process.Start(start))
				{
					// Stderr is drained in the background and discarded, so Chromium cannot stall
					// on a full pipe while stdout is read to the end.
					chromium.ErrorDataReceived += (s, e) => { };
					chromium.BeginErrorReadLine();
					string dom = chromium.StandardOutput.ReadToEnd();
					chromium.WaitForExit(60000);
					// The steps wrote the field's value into the pre element, so it is read from
					// the dumped DOM and HTML-decoded. With no match, the result is an empty
					// string.
					return HttpUtility.HtmlDecode(Regex.Match(dom, "<pre id=\"posted\">([^<]*)</pre>").Groups[1].Value);
				}
			}
			finally
			{
				File.Delete(file);
			}
		}

		static string Resource(Type type, string name)
		{
			using (StreamReader reader = new StreamReader(type.Assembly.GetManifestResourceStream(name)))
				return reader.ReadToEnd();
		}
	}
}
