/*
 * Runs one master-data lookup on a worker thread and writes the answer "True" or "False" to the
 * response.
 */
using System;
using System.Web;

namespace LabelAssist
{
	/// <summary>
	/// Summary description for AsyncRequest.
	/// </summary>
	public class AsyncRequest
	{
		private AsyncRequestResult result = null;

		public AsyncRequest(AsyncRequestResult ar) {
			result = ar;
		}

		public AsyncRequestResult Result {
			get {
				return result;
			}
		}

		public void Process() {
			try {
				string reqType = Result.ReqestType as string;
				string val = Result.AsyncState as string;

				// If Type or Code was missing from the request, nothing is written, but the
				// finally block still completes the request.
				if (reqType != null && val != null) {
					string rtn = Result.CheckMaster(reqType.Trim(), val.Trim());

					Result.Context.Response.Write(rtn);
				}
			} finally {
				Result.Complete();
			}
		}
	}
}
