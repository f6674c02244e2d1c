/*
 * Exception type that only forwards message and cause to System.Exception, giving these failures
 * their own catchable type.
 */
using System;

namespace Quavifen.Exceptions
{
    public class PrintJobException : System.Exception
    {
        public PrintJobException()
            : base()
        { }

        public PrintJobException(string strErrMsg)
            : base(strErrMsg)
        { }

        /// <summary>
        /// Preserves the cause and its stack trace in InnerException.
        /// </summary>
        public PrintJobException(string strErrMsg, System.Exception eInnerExcept)
            : base(strErrMsg, eInnerExcept)
        { }
    }
}
