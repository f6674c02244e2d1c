using System.Diagnostics;

namespace Browser.Tests
{
	/// <summary>Looks into the site's database (the PostgreSQL behind the SQL Server stand-in) with psql,
	/// to check what a page saved, and to add rows a test starts from.</summary>
	public class Db
	{
		readonly string port;

		public Db(string port) { this.port = port; }

		/// <summary>Runs SQL; returns the rows, one a line, columns separated by '|'.</summary>
		public string Query(string sql)
		{
			var start = new ProcessStartInfo("/usr/lib/postgresql/15/bin/psql",
				"-h 127.0.0.1 -p " + port + " -U postgres -d labelsdb -v ON_ERROR_STOP=1 -q -tA")
			{ UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
			using (var p = Process.Start(start))
			{
				p.StandardInput.Write(sql);
				p.StandardInput.Close();
				string output = p.StandardOutput.ReadToEnd();
				string error = p.StandardError.ReadToEnd();
				p.WaitForExit();
				if (p.ExitCode != 0)
					throw new System.InvalidOperationException(error);
				return output.Trim();
			}
		}

		/// <summary>A role with these permissions and a user (password "pw") in it.</summary>
		public void AddUser(string user, string role, string permissions)
		{
			Query("INSERT INTO Roles (RoleName, Description" + (permissions == "" ? "" : ", " + permissions) + ") VALUES ('" + role + "', '" + role + "'"
				+ (permissions == "" ? "" : ", " + string.Join(", ", System.Linq.Enumerable.Repeat("true", permissions.Split(',').Length))) + ") ON CONFLICT DO NOTHING;"
				+ "INSERT INTO Users (UserName, Password, FirstName, LastName, Approved) VALUES ('" + user + "', 'pw', 'Test', 'User', true) ON CONFLICT DO NOTHING;"
				+ "INSERT INTO UserRoles VALUES ('" + user + "', '" + role + "') ON CONFLICT DO NOTHING;");
		}
	}
}
