/*
 * Exception type whose three constructors only forward to System.Exception, so its distinct type
 * is what marks it.
 */
using System;

namespace Quavifen.Exceptions
{
    public class LLMParseException : System.Exception
    {
        /// <summary>
        /// Leaves Message to the base class's default text.
        /// </summary>
        public LLMParseException()
            : base()
        { }

        public LLMParseException(string strErrMsg)
            : base(strErrMsg)
        { }

        public LLMParseException(string strErrMsg, System.Exception eInnerExcept)
            : base(strErrMsg, eInnerExcept)
        { }
    }
}
