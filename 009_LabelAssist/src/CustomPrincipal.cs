/*
 * Principal that answers role checks from the roles held by its wrapped CustomIdentity.
 */
using System;

namespace LabelAssist
{
	/// <summary>
	/// Summary description for CustomPrincipal.
	/// </summary>
	public class CustomPrincipal: System.Security.Principal.IPrincipal
	{
		private CustomIdentity _cidIdentity;

		public CustomPrincipal(CustomIdentity cidIdentity)
		{
			_cidIdentity = cidIdentity;
		}

		#region IPrincipal Members

		public System.Security.Principal.IIdentity Identity
		{
			get	{return _cidIdentity;}
		}

		/// <summary>
		/// The match is exact and case-sensitive, so "Admin" does not satisfy "admin".
		/// </summary>
		public bool IsInRole(string sRole) 
		{
			return _cidIdentity.Roles.Contains(sRole);
		}

		#endregion
	}
}
