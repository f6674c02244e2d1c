/*
 * Exception type with no state of its own, so catch clauses can target it separately from other
 * exceptions.
 */
using System;

namespace Quavifen.Exceptions
{
    public class LLMSocketException : System.Exception
    {
        public LLMSocketException()
            : base()
        { }

        /// <summary>
        /// The message text is stored by the base class.
        /// </summary>
        public LLMSocketException(string strErrMsg)
            : base(strErrMsg)
        { }

        public LLMSocketException(string strErrMsg, System.Exception eInnerExcept)
            : base(strErrMsg, eInnerExcept)
        { }
    }
}
