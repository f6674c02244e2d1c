/*
 * Supplies the site id that selects the database connection string, read from the session with a
 * fallback to the first configured server.
 */
using System;
using System.Web;
using System.Web.SessionState;

/// <summary>
/// Summary description for Utility.
/// </summary>
/// 
namespace LabelAssist
{
    public class Utility
    {
        private Utility() { }


        /// <summary>
        /// With no HTTP context, no session or no "siteID" entry, the resulting exception is caught
        /// and Global.Servers[0] is returned instead.
        /// </summary>
        public static string GetSiteID
        {
            get
            {
                string strSiteID = string.Empty;

                try
                {
                    HttpSessionState sessions = HttpContext.Current.Session;
                    strSiteID = sessions["siteID"].ToString();
                }
                catch (System.Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    strSiteID = Global.Servers[0];
                }

                if (strSiteID == null)
                    strSiteID = Global.Servers[0];

                return strSiteID;
            }
        }
       
    }
}
