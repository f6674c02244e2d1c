/*
 * Exception type adding nothing to System.Exception; each constructor passes its arguments
 * straight to the base.
 */
using System;

namespace Quavifen.Exceptions
{
    public class LLMLPSCommException : System.Exception
    {
        public LLMLPSCommException()
            : base()
        { }

        public LLMLPSCommException(string strErrMsg)
            : base(strErrMsg)
        { }

        /// <summary>
        /// The cause stays readable through InnerException.
        /// </summary>
        public LLMLPSCommException(string strErrMsg, System.Exception eInnerExcept)
            : base(strErrMsg, eInnerExcept)
        { }
    }
}
