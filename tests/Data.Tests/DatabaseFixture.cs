using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using LabelAssist;
using Xunit;

namespace Data.Tests
{
	// Starts PostgreSQL and the SQL Server stand-in with scripts/db-start.sh (in a fresh data folder),
	// and reads the site settings the way Application_Start does; stops both at the end.
	public class DatabaseFixture : IDisposable
	{
		class Site : Global
		{
			public void Start() { Application_Start(this, EventArgs.Empty); }
		}

		readonly string root, dir;

		public DatabaseFixture()
		{
			root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "scripts/db-start.sh")))
				root = Path.GetDirectoryName(root);
			dir = Path.Combine(Path.GetTempPath(), "labelassist-db-test-" + Guid.NewGuid().ToString("N"));
			Script("db-start.sh");
			new Site().Start();
		}

		void Script(string name)
		{
			var p = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(root, "scripts", name) + "\" \"" + dir + "\"") { UseShellExecute = false });
			p.WaitForExit();
			if (p.ExitCode != 0)
				throw new InvalidOperationException(name + " failed with exit code " + p.ExitCode);
		}

		public void Dispose()
		{
			Script("db-stop.sh");
			Directory.Delete(dir, true);
		}

		// The row of a result whose column holds the value (trimmed), or null.
		public static DataRow Row(DataSet ds, string column, string value)
		{
			return ds.Tables[0].Rows.Cast<DataRow>().FirstOrDefault(r => r[column].ToString().Trim() == value);
		}
	}

	[CollectionDefinition("Database")]
	public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }
}
