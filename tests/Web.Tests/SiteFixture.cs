/*
 * Finds the solution folder by walking up from the test assembly. It then runs start.sh and
 * stop.sh from its scripts folder, each with RUN_DIR pointing at one temporary folder, and checks
 * that start printed the login URL. Every class in the "Site" collection shares this one instance.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Web.Tests
{
	/// <summary>Starts the site with the README's command (scripts/start.sh) and stops it after
	/// the tests, in a fresh run folder. Ports come from the environment as for the script (WEB_PORT, PG_PORT, TDS_PORT, LPS_PORT).</summary>
	public class SiteFixture : IDisposable
	{
		public readonly string Root;
		public readonly string Url;
		public readonly string RunDir;

		public SiteFixture()
		{
			Root = Path.GetDirectoryName(typeof(SiteFixture).Assembly.Location);
			// If no ancestor holds the file, GetDirectoryName returns null and Path.Combine
			// throws.
			while (!File.Exists(Path.Combine(Root, "LabelAssist.sln")))
				Root = Path.GetDirectoryName(Root);
			string port = Environment.GetEnvironmentVariable("WEB_PORT") ?? "8080";
			Url = "http://127.0.0.1:" + port + "/";
			RunDir = Path.Combine(Path.GetTempPath(), "labelassist-web-test-" + Guid.NewGuid().ToString("N"));
			string output = Script("start.sh");
			// The constructor fails unless start.sh printed the full login URL.
			Assert.Contains(Url + "Login.aspx", output);
		}

		string Script(string name)
		{
			var start = new ProcessStartInfo("bash", Path.Combine(Root, "scripts", name)) { UseShellExecute = false, RedirectStandardOutput = true };
			// start.sh and stop.sh get the same RUN_DIR, so stop acts on the folder start used.
			start.EnvironmentVariables["RUN_DIR"] = RunDir;
			var p = Process.Start(start);
			// Reading all output before WaitForExit keeps a full pipe from blocking the script.
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}

		public Browser LoginAs(string user, string password, out Page result)
		{
			var b = new Browser(Url);
			var login = b.Get("Login.aspx");
			// The login button's own value is posted, with the server dropdown set to "Kali".
			result = b.Post(login, "_btnLogin", new System.Collections.Generic.Dictionary<string, string> {
				{ "ddListServers", "Kali" }, { "_txtUserName", user }, { "_txtPassword", password } });
			return b;
		}

		public Browser LoginAsAdmin()
		{
			Page result;
			var b = LoginAs("admin", "admin", out result);
			// LoginAs makes no check, so it also serves failed logins. Only this path requires the
			// redirect to Default.aspx.
			Assert.Contains("/Default.aspx", result.Redirects);
			return b;
		}

		public void Dispose()
		{
			Script("stop.sh");
			// The run folder is removed only after stop.sh returns.
			Process.Start("rm", "-rf " + RunDir).WaitForExit();
		}
	}

	/// <summary>
	/// Classes marked [Collection("Site")] share one SiteFixture.
	/// </summary>
	[CollectionDefinition("Site")]
	public class SiteCollection : ICollectionFixture<SiteFixture> { }
}
