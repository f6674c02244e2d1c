/*
 * Exception type with no data beyond System.Exception, caught by type apart from other errors.
 */
using System;

namespace Quavifen.Exceptions
{
    public class LLMControlException : System.Exception
    {
        public LLMControlException()
            : base()
        { }

        public LLMControlException(string strErrMsg)
            : base(strErrMsg)
        { }

        /// <summary>
        /// Keeps the wrapped cause in InnerException.
        /// </summary>
        public LLMControlException(string strErrMsg, System.Exception eInnerExcept)
            : base(strErrMsg, eInnerExcept)
        { }
    }
}
