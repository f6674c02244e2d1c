using System.Security.Principal;

namespace LabelAssist
{
	/// <summary>
	/// Summary description for SecurityManager.
	/// </summary>
	public class SecurityManager
	{
		public SecurityManager()
		{}

		/// <summary>
		/// Runs the same DBSecurity.ValidUser check as the "pwd" lookup in CheckMaster.
		/// </summary>
		public bool Authenticate(string sUserName, string sPassword) {
			// Custom authentication happening from custom table
			return DBSecurity.ValidUser(sUserName, sPassword);
		}

		/// <summary>
		/// Copies name, authentication state and type from the given identity, then loads first and
		/// last names and roles. Returns null when no role array comes back, so callers must handle
		/// null.
		/// </summary>
		public CustomPrincipal ConstructCustomPrincipal(IIdentity idIdentity) {
			// We assume custom IIdenity has been constructed with Roles etc
			// We need to further assume that user has been logged in the system 
			// and we have retrieved roles the user has

			string[] sUserRoles = null;

			// Now we create CustomIdentity
			CustomIdentity customidentity = new CustomIdentity(idIdentity.Name, idIdentity.IsAuthenticated, 
				idIdentity.AuthenticationType);

			string fn = string.Empty;
			string ln = string.Empty;
			
			DBUser.GetUserNames(idIdentity.Name, ref fn, ref ln);

			customidentity.FirstName = fn;
			customidentity.LastName = ln;

			// Now we retrieve user's roles
			sUserRoles = DBSecurity.GetUserRoles(idIdentity.Name);

			// An empty array still yields a principal, just one in no role.
			if (sUserRoles != null) {
				foreach (string role in sUserRoles)
					customidentity.Roles.Add(role);
				
				CustomPrincipal cprinc = new CustomPrincipal(customidentity);
				return cprinc;
			}
			else 
				return null;
		}
	}
}
