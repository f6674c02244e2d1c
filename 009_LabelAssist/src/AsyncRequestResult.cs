/*
 * Carries one asynchronous check between the handler that creates it and the worker thread that
 * finishes it. It holds the HTTP context, the completion callback, the Code value (exposed as
 * AsyncState) and the Type value. Complete sets the done flag, signals the wait handle if one was
 * requested, and then invokes the callback. CheckMaster maps the type to one lookup and returns
 * its bool as text.
 */
using System;
using System.Web;
using System.Threading;

namespace LabelAssist
{
	/// <summary>
	/// To preprocess the request for information from 
	/// specified area like Roles, Users, Products, Departments.
	/// </summary>
	public class AsyncRequestResult : IAsyncResult
	{	
		private HttpContext context;
		private AsyncCallback callback;
		private object data;
		private object oType;
		private ManualResetEvent completeEvent = null;
		private object objLock = new object();
		private bool isComplete = false;

		public AsyncRequestResult(HttpContext ctx, AsyncCallback cb, object d, object otype) {
			context = ctx;
			callback = cb;
			data = d;
			oType = otype;
		}

		public HttpContext Context {
			get {
				return context;
			}
		}

		public void Complete()
		{
			isComplete = true;

			lock (objLock) {
				if (completeEvent != null)
					completeEvent.Set();
			}
			// The callback runs last, after the flag and the handle are set, so the result already
			// reads as finished when ASP.NET goes on to EndProcessRequest.
			if (callback != null)
				callback(this);
		}

		public void CleanUp() {
		}

		public string CheckMaster(string type, string sValue) {
			string sType = type.ToLower().Trim();

			bool bExist = false;

			switch ( sType ) {
				case "pwd":
					// For "pwd" the value is "user;password": "u1;p1" checks ValidUser("u1","p1"),
					// and a value with no ';' leaves the answer False.
					string[] sws_value = sValue.Split(new Char[] {';'});
					if (sws_value.Length > 1)
						bExist = DBSecurity.ValidUser(sws_value[0].ToString().Trim(), sws_value[1].ToString().Trim());
					break;
				case "role": 
					bExist = DBSecurity.ValidRole(sValue); 
					break;
				case "user": 
					bExist = DBUser.ValidUser(sValue); 
					break;
				case "product": 
					break;
				case "customer":
					bExist = DBCustomer.ValidCustomer(sValue);
					break;
				case "department":
					bExist = DBDepartment.ValidDepartment(sValue);
					break;
			}

			// "product" and any unrecognised type leave bExist false, and bool.ToString gives
			// "True" or "False".
			return bExist.ToString();
		}

		public object AsyncState {
			get {
				return data;
			}
		}

		public object ReqestType {
			get {
				return oType;
			}
		}

		public bool CompletedSynchronously {
			get {
				return false;
			}
		}

		public WaitHandle AsyncWaitHandle {
			get {
				lock (objLock) {
					if (completeEvent == null)
						completeEvent = new ManualResetEvent(false);
					return completeEvent;
				}
			}
		}

		public bool IsCompleted {
			get {
				return isComplete;
			}
		}
	}
}
