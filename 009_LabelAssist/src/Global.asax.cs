/*
 * Builds a per-site settings table once at application start and rewraps each authenticated user
 * in a CustomPrincipal. The appSettings siteID value is split on commas. For each site id, a
 * ConfigInfo is filled from that site's own keys and stored in a static Hashtable. Pages read it
 * by site id, and DBConnectionString uses it for connection strings.
 */
using System;
using System.Collections;
using System.Configuration;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Security.Principal;
using System.Xml.Schema;
using LabelAssist;

namespace LabelAssist
{
	/// <summary>
	/// Summary description for Global.
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		/// <summary>
		/// Written only at application start, then read by every request. Keys are the site ids
		/// exactly as split, spaces included, so lookups must use the same text.
		/// </summary>
		internal static System.Collections.Hashtable hascollection = new System.Collections.Hashtable();
		internal static string[] Servers =null;

		private System.ComponentModel.IContainer components = null;

		public Global()
		{
			InitializeComponent();
		}	
		protected void Application_Start(Object sender, EventArgs e)
		{
			GetServersConfig();
		}

		protected void GetServersConfig()
		{
			string allServers= ConfigurationSettings.AppSettings.Get("siteID");
			ConfigInfo ci= null;

			// For example, "A,B" gives the sites A and B.
			Servers = allServers.Split(',');
		
			foreach(string key in Servers)
			{
				ci = new ConfigInfo();
				ci.ConnectString = GetValue(Keys.ConnectString,key);
				// These numeric settings must hold integers, or start-up stops here.
				ci.DefaultExpireDeltaMonths =Int32.Parse(GetValue(Keys.DefaultExpireDeltaMonths,key));
				ci.DropDirectory = GetValue(Keys.DropDirectory,key);
				ci.LabelName = GetValue(Keys.LabelName,key);
				ci.LabelsPath= GetValue(Keys.LabelsPath,key);
				ci.LayoutPath= GetValue(Keys.LayoutPath,key);
				ci.LPSServerIP = GetValue(Keys.LPSServerIP,key);
				ci.LPSServerPort = GetValue(Keys.LPSServerPort,key);
				ci.PerPageWaitTime = Int32.Parse(GetValue(Keys.PerPageWaitTime,key));
				ci.PrinterNumber = GetValue(Keys.PrinterNumber,key);
				ci.PrinterPath = GetValue(Keys.PrinterPath,key);
				ci.LabelDtd = GetValue(Keys.LabelDtd,key);
				ci.SamplePrintWaitTime =Int32.Parse(GetValue(Keys.SamplePrintWaitTime,key));

				// A site id listed twice makes Add throw.
				hascollection.Add(key,ci);
				ci=null;
			}
		}

		private string GetValue(Keys key,string siteID)
		{
			// Settings are read as "<site>.Quavifen.<key>", so each site needs its own full set of
			// keys.
			return ConfigurationSettings.AppSettings.Get(siteID.Trim()+ ".Quavifen." + key.ToString());
		}

		internal static string DBConnectionString(string siteID)
		{ 
			
			ConfigInfo ci= (ConfigInfo)hascollection[siteID];	

			// An unknown site id yields an empty string rather than null.
			if( ci != null )
                return ci.ConnectString;
                
			else
				return "";
		}

		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{
			if(Context.User!= null)
			{
				// Runs on every request with a user, so pages can cast User to CustomPrincipal.
				SecurityManager sm=new SecurityManager();
				CustomPrincipal cp= sm.ConstructCustomPrincipal(Context.User.Identity);
				Context.User = cp;
			}
		}

		protected void Application_Error(Object sender, EventArgs e)
		{
		
		}

		protected void Session_End(Object sender, EventArgs e)
		{
		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
			
		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
