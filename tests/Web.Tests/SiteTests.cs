/*
 * Checks the site's pages end to end over HTTP with the scriptless Browser, against the site at
 * site.Url from the "Site" collection fixture. Tests log in through the fixture, post forms as a
 * browser would, and read fields, options and label texts from the returned HTML. Printing is
 * checked through the job files that appear in the lps folder under site.RunDir. Client script is
 * checked by loading the saved HTML in headless Chromium with a script appended. Tests that change
 * shared state, such as the saved printer or the admin password, undo the change in finally blocks
 * so later tests see the original.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Web.Tests
{
	/// <summary>The site's jobs over HTTP, as a browser does them.</summary>
	[Collection("Site")]
	public class SiteTests
	{
		readonly SiteFixture site;

		public SiteTests(SiteFixture site) { this.site = site; }

		[Fact]
		public void LoginPage_ListsTheSite()
		{
			var page = new Browser(site.Url).Get("Login.aspx");
			Assert.Equal(200, page.Status);
			// The server dropdown holds exactly one entry.
			Assert.Equal(new List<string> { "Kali" }, page.Options("ddListServers"));
		}

		[Fact]
		public void Login_WithWrongPassword_ShowsTheError()
		{
			Page page;
			site.LoginAs("admin", "wrong", out page);
			// No redirect means the login form came back with the error instead of moving on.
			Assert.Empty(page.Redirects);
			Assert.Contains("Invalid user name or password", page.Text("LabelError"));
		}

		[Fact]
		public void Login_AsAdmin_GoesOnToTheLabelPage()
		{
			Page page;
			site.LoginAs("admin", "admin", out page);
			// A good login redirects twice, first to Default.aspx and then to LabelAssist.aspx;
			// Redirects keeps the paths only.
			Assert.Equal(new List<string> { "/Default.aspx", "/LabelAssist.aspx" }, page.Redirects);
		}

		[Fact]
		public void PageWithoutSession_ShowsTimeOut_WhoseButtonReturnsToLogin()
		{
			var b = new Browser(site.Url);
			// Without a session cookie the page shows a time-out view with a sign-on button;
			// posting that button leads to Login, which the _btnLogin tag confirms.
			var page = b.Get("PasswordChange.aspx");
			Assert.NotNull(page.Tag("cmdSignOn"));
			page = b.Post(page, "cmdSignOn");
			Assert.Equal("/Login.aspx", page.Redirects.Last());
			Assert.NotNull(page.Tag("_btnLogin"));
		}

		/// <summary>
		/// Option texts are the printer number and name, matching printers 1, 2 and 5 of the print
		/// server.
		/// </summary>
		static readonly List<string> Printers = new List<string> { "1 - Zebra ZM400 Packaging", "2 - Zebra 105SL Shipping", "5 - Intermec PM4i Lab" };

		[Fact]
		public void LPSStatus_ShowsThePrinters_AndSavesTheChoice()
		{
			var b = site.LoginAsAdmin();
			var page = b.Get("LPSStatus.aspx");
			Assert.Equal(Printers, page.Options("ddPrinterList"));
			Assert.Equal("True", page.Field("txLoggedIn"));
			try
			{
				// Saving the third entry (printer 5) shows its name, port and alias, and a fresh
				// GET shows them again, so the choice outlives the post.
				page = b.Post(page, "cmdSave", new Dictionary<string, string> { { "ddPrinterList", Printers[2] } });
				Assert.Equal("Intermec PM4i Lab Port:USB001 Alias:INTERMEC", page.Field("txPrinterName"));
				Assert.Equal("Intermec PM4i Lab Port:USB001 Alias:INTERMEC", b.Get("LPSStatus.aspx").Field("txPrinterName"));
			}
			finally
			{
				// Restores printer 1 even if the assertions fail, so other tests keep the first
				// printer.
				b.Post(page, "cmdSave", new Dictionary<string, string> { { "ddPrinterList", Printers[0] } });
			}
		}

		[Fact]
		public void LabelSettings_ListsLabelsAndPrinters_AndShowsTheFieldsOfALabel()
		{
			var b = new Browser(site.Url);
			var page = b.Get("LabelSettings.aspx");
			Assert.Contains("Carton", page.Options("ListBoxLabels"));
			Assert.Contains("Vial", page.Options("ListBoxLabels"));
			Assert.Contains("Intermec PM4i Lab, Printer # 5", page.Options("ListBoxPrinters"));
			// A null button with __EVENTTARGET posts the way the list box's auto-postback would;
			// the fields listed are those of Vial.lwl.
			page = b.Post(page, null, new Dictionary<string, string> { { "ListBoxLabels", "Vial" }, { "__EVENTTARGET", "ListBoxLabels" } });
			Assert.Equal(new List<string> { "Description", "ndc", "lot", "xMonth", "xYear" }, page.Options("ListBoxFields"));
		}

		[Fact]
		public void PrintLabel_ShowsTheLabelData_AndPrintsASampleAndNLabels()
		{
			var b = site.LoginAsAdmin();
			// Description, NDC and quantity come from the query string, where "+" decodes to a
			// space.
			var page = b.Get("PrintLabel.aspx?Descr=Aspirin+100+mg&NDC=0363-0161-01&Qty=24");
			Assert.Equal("Aspirin 100 mg", page.Text("lblDescription"));
			Assert.Equal("0363-0161-01", page.Text("lblNDC"));
			Assert.Equal("24", page.Text("lblQty"));
			Assert.Equal(Printers, page.Options("ddPrinterList"));

			var fields = new Dictionary<string, string> { { "txtLotNo", "L4711" }, { "txtStartShipper", "S100" }, { "ddPrinterList", Printers[1] } };
			string job = PrintedJob(() => page = b.Post(page, "cmdPrintSample", fields));
			Assert.Contains("_FORMAT=\"d:\\Quavifen Labeling\\LABELS\\Carton.lwl\"", job);
			Assert.Contains("_PRINTERNUMBER=\"2\"", job);
			// A sample print has quantity 1.
			Assert.Contains("_QUANTITY=\"1\"", job);
			Assert.Contains("<variable name=\"Description\">Aspirin 100 mg</variable>", job);
			Assert.Contains("<variable name=\"ndc\">0363-0161-01</variable>", job);
			Assert.Contains("<variable name=\"lot\">L4711</variable>", job);
			// xYear must match the year shown in txtExpYYY on the page the sample post returned.
			Assert.Contains("<variable name=\"xYear\">" + page.Field("txtExpYYY") + "</variable>", job);

			// The same fields plus the label count are posted from that returned page; 3 must
			// reach both the _QUANTITY attribute and the quantity variable.
			fields["txtNoLabels"] = "3";
			job = PrintedJob(() => b.Post(page, "cmdPrint", fields));
			Assert.Contains("_QUANTITY=\"3\"", job);
			Assert.Contains("<variable name=\"quantity\">3</variable>", job);
			Assert.Contains("<variable name=\"shipper\">S100</variable>", job);
		}

		string PrintedJob(System.Action print)
		{
			// Job files are listed before and after the print; a print that writes no file, or
			// more than one, fails Assert.Single.
			string folder = Path.Combine(site.RunDir, "lps");
			var before = Directory.GetFiles(folder, "job*.xml");
			print();
			var added = Directory.GetFiles(folder, "job*.xml").Except(before).ToList();
			Assert.Single(added);
			return File.ReadAllText(added[0]);
		}

		[Fact]
		public void PrintLabel_CalendarButton_OpensThePopup_WhichReturnsMonthAndYear()
		{
			var b = site.LoginAsAdmin();
			var page = b.Get("PrintLabel.aspx?Descr=A&NDC=1&Qty=1");
			// The button's onclick passes the month and year box ids to GetDate, and
			// LabelAssist.js builds the popup URL from them.
			Assert.Contains("GetDate( \"txtExpMM\",\"txtExpYYY\")", page.Tag("ImageButton1")["onclick"]);
			Assert.Contains("'calPopup/CalendarPopup.aspx?FormName=' + f.id + '&CtrlMM=' + ctrlMM + '&CtrlYY=' + ctrlYY", b.Get("Scripts/LabelAssist.js").Html);

			int month = int.Parse(page.Field("txtExpMM")), year = int.Parse(page.Field("txtExpYYY"));
			// Curr carries the page's month and year; the popup selects the first of that month,
			// written as dd/MM/yyyy.
			var cal = b.Get("calPopup/CalendarPopup.aspx?FormName=Form1&CtrlMM=txtExpMM&CtrlYY=txtExpYYY&Curr=" + month + "," + year);
			Assert.Contains("calFormName = 'Form1', calCtrlMM = 'txtExpMM', calCtrlYY = 'txtExpYYY'", cal.Html);
			Assert.Contains(string.Format("calSelectedDate = '01/{0:00}/{1}'", month, year), cal.Html);
			Assert.Contains("return ReturnDate();", cal.Tag("btnReturnDate")["onclick"]);

			// The post below must still report Form1's box ids, so opening a second popup in the
			// same session must not replace the first one's settings.
			b.Get("calPopup/CalendarPopup.aspx?FormName=Form2&CtrlMM=a&CtrlYY=b&Curr=,");	// another popup meanwhile
			var day = new System.DateTime(year, month, 15);
			// The calendar's post-back argument is the count of days since the DateTime(2000, 1,
			// 1) base: the 15th of the base month gives 14.
			cal = b.Post(cal, null, new Dictionary<string, string> { { "__EVENTTARGET", "myCalendar" },
				{ "__EVENTARGUMENT", (day - new System.DateTime(2000, 1, 1)).Days.ToString() } });
			Assert.Contains(string.Format("calFormName = 'Form1', calCtrlMM = 'txtExpMM', calCtrlYY = 'txtExpYYY', calSelectedDate = '15/{0:00}/{1}'", month, year), cal.Html);

			// In a browser: the button opens the popup without posting the page, and the popup's OK
			// button writes the month and year into the opener's boxes.
			string dom = Chromium(page.Html, site.Url, "var opened; window.open = function (url) { opened = url; };"
				+ "document.getElementById('ImageButton1').click(); document.body.setAttribute('data-result', opened + '|' + glbCtrlClicked);");
			// The popup URL ends with Curr=month,year. Nothing follows the bar because
			// glbCtrlClicked is empty. In the dumped attribute each & appears as &amp;.
			Assert.Contains(string.Format("data-result=\"calPopup/CalendarPopup.aspx?FormName=Form1&amp;CtrlMM=txtExpMM&amp;CtrlYY=txtExpYYY&amp;Curr={0},{1}|\"", month, year), dom);
			// The base URL ends in calPopup/ so the popup's relative scripts load; a fake opener
			// whose Form1 elements are plain objects collects what the OK button writes.
			dom = Chromium(cal.Html, site.Url + "calPopup/", "var box = { txtExpMM: {}, txtExpYYY: {} }; window.opener = { document: { forms: { Form1: { elements: box } } } };"
				+ "document.getElementById('btnReturnDate').click(); document.body.setAttribute('data-result', box.txtExpMM.value + '|' + box.txtExpYYY.value);");
			Assert.Contains(string.Format("data-result=\"{0}|{1}\"", month, year), dom);
		}

		/// <summary>The DOM of the page after headless Chromium loaded it (scripts from the site) and ran the script.</summary>
		static string Chromium(string html, string baseUrl, string script)
		{
			string file = Path.Combine(Path.GetTempPath(), "web-test-" + System.Guid.NewGuid().ToString("N"));
			// The base tag makes relative URLs load from the site, and the test script runs last,
			// after the page's own scripts.
			File.WriteAllText(file + ".html", html.Replace("<head>", "<head><base href=\"" + baseUrl + "\">").Replace("</body>", "<script>" + script + "</script></body>"));
			try
			{
				// The DOM goes to a file (chromium's helper processes can outlive it and keep a pipe
				// open), and the browser gets a profile of its own.
				var chromium = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sh", "-c \"chromium --headless --no-sandbox --disable-gpu --user-data-dir="
					+ file + ".profile --dump-dom file://" + file + ".html < /dev/null > " + file + ".dom 2>/dev/null\"") { UseShellExecute = false });
				// A two-minute limit, so a hung browser fails the test instead of blocking the
				// run.
				Assert.True(chromium.WaitForExit(120000), "chromium did not finish");
				return File.ReadAllText(file + ".dom");
			}
			finally
			{
				// rm -rf does not fail on files already gone, and helper processes may still be
				// writing into the profile.
				System.Diagnostics.Process.Start("rm", "-rf " + file + ".html " + file + ".dom " + file + ".profile").WaitForExit();
			}
		}

		[Fact]
		public void PasswordChange_RefusesAWrongOldPassword_AndChangesThePassword()
		{
			var b = site.LoginAsAdmin();
			var page = b.Get("PasswordChange.aspx");
			var result = b.Post(page, "cmdSave", new Dictionary<string, string> { { "txOldPwd", "wrong" }, { "txNewPwd", "n3w" }, { "txNewPwdConfirm", "n3w" } });
			// A wrong old password only sets the status text and leaves the password as it was.
			Assert.Equal("Authentication failure. Invalid old password entered", result.Text("lblStatus"));

			result = b.Post(page, "cmdSave", new Dictionary<string, string> { { "txOldPwd", "admin" }, { "txNewPwd", "n3w" }, { "txNewPwdConfirm", "n3w" } });
			try
			{
				Assert.Equal("Password changed successfully", result.Text("lblStatus"));
				Page login;
				site.LoginAs("admin", "admin", out login);
				// After the change the old password must be refused, and the new one must lead to
				// Default.aspx.
				Assert.Contains("Invalid user name or password", login.Text("LabelError"));
				site.LoginAs("admin", "n3w", out login);
				Assert.Contains("/Default.aspx", login.Redirects);
			}
			finally
			{
				// Changes the password back from n3w, so other tests can still log in as
				// admin/admin.
				b.Post(page, "cmdSave", new Dictionary<string, string> { { "txOldPwd", "n3w" }, { "txNewPwd", "admin" }, { "txNewPwdConfirm", "admin" } });
			}
		}

		[Fact]
		public void AsyncTaskHandler_AnswersWhetherACustomerExists()
		{
			// The customer is set up directly in the database on TDS_PORT, falling back to 1433,
			// so the handler has a row to find.
			string port = System.Environment.GetEnvironmentVariable("TDS_PORT") ?? "1433";
			// A random six-digit suffix such as T123456 keeps the code apart from other customers.
			string id = "T" + new System.Random().Next(100000, 999999);
			Proc("CreateNewCustomer", port, id, "Web test customer");
			try
			{
				var b = new Browser(site.Url);
				// The handler answers with the bare text True or False.
				Assert.Equal("True", b.Get("AsyncTaskHandler.ashx?Type=customer&Code=" + id).Html);
				Assert.Equal("False", b.Get("AsyncTaskHandler.ashx?Type=customer&Code=NOSUCHCUST").Html);
			}
			finally
			{
				Proc("DeleteCustomer", port, id, null);
			}
		}

		static void Proc(string name, string port, string custID, string customerName)
		{
			// Runs the stored procedure by name; @Name is added only when a customer name is
			// given, as for CreateNewCustomer.
			using (var conn = new System.Data.SqlClient.SqlConnection("Server=127.0.0.1," + port + ";Database=labelsdb;User ID=labelassist;Password=labelassist"))
			{
				var cmd = new System.Data.SqlClient.SqlCommand(name, conn) { CommandType = System.Data.CommandType.StoredProcedure };
				cmd.Parameters.AddWithValue("@CustID", custID);
				if (customerName != null)
					cmd.Parameters.AddWithValue("@Name", customerName);
				conn.Open();
				cmd.ExecuteNonQuery();
			}
		}

		[Fact]
		public void Logout_EndsTheSession()
		{
			var b = site.LoginAsAdmin();
			Assert.NotNull(b.Get("PasswordChange.aspx").Tag("cmdSave"));
			// Posting Logout's button ends the session and redirects to Login; the protected page
			// then shows the sign-on view again.
			var page = b.Post(b.Get("Logout.aspx"), "cmdLogout");
			Assert.Equal("/Login.aspx", page.Redirects.Last());
			Assert.NotNull(b.Get("PasswordChange.aspx").Tag("cmdSignOn"));
		}
	}
}
