using System;
using System.Diagnostics;
using System.Web;
using System.Net;
using System.Net.Sockets;
using System.Configuration;
using System.Threading;

namespace LabelAssist
{
	/// <summary>
	/// 1. To keep track server status and error information happen when software is running.
	/// 1.1 Write application log
	/// 1.2 Write event log
	/// The log information written into the database.
	/// 
	/// 2. To keep track the information for user's login/logout activities. (Audit Log)
	/// </summary>
	public class LogManager
	{
        /// <summary>
        /// The HTTP context of the current request
        /// </summary>
		protected HttpContext HttpInfo = HttpContext.Current;

		/// <summary>
		/// HttpInfo captures HttpContext.Current at construction, so an instance created off a
		/// request thread holds null.
		/// </summary>
		public LogManager() { }

		#region *** EventLog ***
        /// <summary>
        /// Write the log information into the Event Log
        /// </summary>
        /// <param name="eventLog"></param>
        /// <param name="lType"></param>
		[System.Diagnostics.ConditionalAttribute("Debug")]  
        public static void WriteEventLog(string eventLog, LogType lType)
		{
		}
        
		/// <summary>
		/// Info and any unlisted LogType map to Information.
		/// </summary>
		private static EventLogEntryType GetLogEntryType(LogType lType) {
			EventLogEntryType type;
			switch (lType) {
				case LogType.Error: type = EventLogEntryType.Error;
					break;
				case LogType.Warning: type = EventLogEntryType.Warning;
					break;
				case LogType.Info:
				default: type = EventLogEntryType.Information;
					break;
			}

			return type;
		}

        /// <summary>
        /// writes the exceptions that took place. This will go to the event log o the server
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="lType"></param>
        [System.Diagnostics.ConditionalAttribute("Debug")]
        public static void WriteEventLog(Exception ex, LogType lType)
		{
		}

		#region Public format methods
        /// <summary>
        /// This is the exception handling routine that creates message for the event log
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected static string FormatExceptionDescription(Exception e)
        {
            return "";            
        }
		#endregion
        #endregion

		#region *** AppLog ***
		/// <summary>
		/// Write the message into database
		/// </summary>
		/// <param name="sMessage"></param>
		public static void Log(MessageLogType mtype, string sMessage, string sModule) {
			// Determine whether log for user login/logout.
            if (!ConfigurationSettings.AppSettings.Get("AuditLog").Equals("False"))
			{
				// Reached unless AuditLog is exactly "False"; the comparison is case-sensitive.
				// Request data is copied here because HttpContext.Current is not available on the
				// pool thread.
				HttpContext httpContext = System.Web.HttpContext.Current;

				MessageLog log = new MessageLog();
                log.Authentication = httpContext.User.Identity.IsAuthenticated.ToString();
				log.LogType = mtype;
				log.Message = sMessage;
				log.ServerName = httpContext.Request.ServerVariables["SERVER_NAME"];
				log.UserAgent = httpContext.Request.UserAgent;
				log.UserIP = httpContext.Request.UserHostAddress;
				// Starts as the IP address. ThreadLog replaces it with the host name when the
				// reverse lookup succeeds.
				log.UserMachineDNS = httpContext.Request.UserHostAddress;
				log.UserName = httpContext.User.Identity.Name;
				log.Module = sModule;

				// The DNS lookup and the database write run on the thread pool, so the request
				// does not wait for them.
				ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadLog), log);
			}
		}

		/// <summary>
		/// Only SocketException is caught. A failed lookup keeps the IP as the machine name, and
		/// the entry is still written.
		/// </summary>
		private static void ThreadLog(Object obj) {
			MessageLog log = (MessageLog)obj;
			try {
				log.UserMachineDNS = Dns.GetHostByAddress(log.UserIP).HostName;
			} catch (SocketException) {
			}
			DBMessageLog.CreateMessageLog(log);
		}
		#endregion
	}
}
