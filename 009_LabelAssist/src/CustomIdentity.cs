/*
 * Identity whose name, authentication flag and authentication type are fixed at construction. It
 * adds settable first and last names and a mutable role list that CustomPrincipal.IsInRole
 * searches.
 */
using System.Collections.Generic; // for List class

namespace LabelAssist
{
	/// <summary>
	/// Summary description for CustomIdentity.
	/// </summary>
	public class CustomIdentity : System.Security.Principal.IIdentity
	{
		protected string sName ="";
		protected bool bAuthenticated = false;  
		protected string sAuthType ="";
		protected string sFirstName ="";
		protected string sLastName ="";
		protected List<string> alRoles = new List<string>();  

		public CustomIdentity(string name, bool fAuthenticated, string sAuthenticationType)
		{
			sName = name;
			bAuthenticated = fAuthenticated;
			sAuthType = sAuthenticationType;
		}

		#region IIdentity Members

		public string Name
		{
			get	{return sName;}
		}

		public bool IsAuthenticated
		{
			get	{return bAuthenticated;}
		}

		public string AuthenticationType
		{
			get	{return sAuthType;}
		}

		#endregion

		public string FirstName {
			get {return this.sFirstName;}
			set {sFirstName = value;}

		}

		public string LastName {
			get {return this.sLastName;}
			set {sLastName = value;}
		}

		/// <summary>
		/// Returns the live list, not a copy, so callers fill roles by adding to it; List.Contains
		/// matching is exact and case-sensitive.
		/// </summary>
		public List<string> Roles {
			get	{return alRoles;}
		}
	}
}
