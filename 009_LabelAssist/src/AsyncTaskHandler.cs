/*
 * Serves master-data existence checks asynchronously. BeginProcessRequest packs the Type and Code
 * request values into an AsyncRequestResult, starts a new thread running AsyncRequest.Process, and
 * returns the result object at once. EndProcessRequest only calls the result's empty CleanUp.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Threading;

namespace LabelAssist
{
	/// <summary>
	/// This handler checks whether master data exists. 
	/// It is called asynchronously.
	/// </summary>
    public class AsyncTaskHandler: IHttpAsyncHandler,IRequiresSessionState
    {
        #region IHttpAsyncHandler Members

        public void ProcessRequest(HttpContext context)
        {
            // never happen.
        }

        public bool IsReusable
        {
            get { return true; }
        }

        public IAsyncResult BeginProcessRequest(HttpContext context, AsyncCallback cb, object extraData)
        {
            object oType = context.Request["Type"];
            object oCode = context.Request["Code"];

            AsyncRequestResult ar = new AsyncRequestResult(context, cb, oCode, oType);
            AsyncRequest ob = new AsyncRequest(ar);
            ThreadStart ts = new ThreadStart(ob.Process);
            // Each request gets its own new thread, and the handler keeps no per-request fields,
            // so one reused instance shares nothing between requests.
            Thread thr = new Thread(ts);
            thr.Start();
            return ar;
        }

        public void EndProcessRequest(IAsyncResult result)
        {
            AsyncRequestResult ar = result as AsyncRequestResult;
            if (ar != null)
                ar.CleanUp();
        }

        #endregion
    }
}
