using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Browser.Tests
{
	/// <summary>Starts the site once per test run with the README's command (scripts/start.sh) in a
	/// fresh run folder (so a fresh database), and stops it after the tests. Ports come from the
	/// environment as for the script: WEB_PORT, PG_PORT, TDS_PORT, LPS_PORT.</summary>
	public class SiteFixture : IDisposable
	{
		public readonly string Root;
		public readonly string Url;
		public readonly string RunDir;
		public readonly Db Db;

		public SiteFixture()
		{
			Root = Path.GetDirectoryName(typeof(SiteFixture).Assembly.Location);
			while (!File.Exists(Path.Combine(Root, "LabelAssist.sln")))
				Root = Path.GetDirectoryName(Root);
			Url = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("WEB_PORT") ?? "8080") + "/";
			RunDir = Path.Combine(Path.GetTempPath(), "labelassist-browser-test-" + Guid.NewGuid().ToString("N"));
			Db = new Db(Environment.GetEnvironmentVariable("PG_PORT") ?? "55432");
			string output = Script("start.sh");
			Assert.Contains(Url + "Login.aspx", output);
		}

		string Script(string name)
		{
			var start = new ProcessStartInfo("bash", Path.Combine(Root, "scripts", name)) { UseShellExecute = false, RedirectStandardOutput = true };
			start.EnvironmentVariables["RUN_DIR"] = RunDir;
			using (var p = Process.Start(start))
			{
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output;
			}
		}

		/// <summary>A new headless browser logged in as this user (site Kali).</summary>
		public Chrome LoginAs(string user, string password)
		{
			var chrome = new Chrome(Url);
			chrome.Login(user, password);
			return chrome;
		}

		public Chrome LoginAsAdmin() { return LoginAs("admin", "admin"); }

		public void Dispose()
		{
			Script("stop.sh");
			using (var rm = Process.Start("rm", "-rf " + RunDir)) rm.WaitForExit();
		}
	}

	[CollectionDefinition("Site")]
	public class SiteCollection : ICollectionFixture<SiteFixture> { }
}
