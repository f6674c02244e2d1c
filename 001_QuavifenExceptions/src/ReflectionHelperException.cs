/*
 * Exception type adding no members to System.Exception; the type itself distinguishes these errors
 * in catch blocks.
 */
using System;

namespace Quavifen.Exceptions
{
    public class ReflectionHelperException : System.Exception
    {
        public ReflectionHelperException()
            : base()
        { }

        public ReflectionHelperException(string strErrMsg)
            : base(strErrMsg)
        { }

        /// <summary>
        /// Passing null for the cause leaves InnerException null.
        /// </summary>
        public ReflectionHelperException(string strErrMsg, System.Exception eInnerExcept)
            : base(strErrMsg, eInnerExcept)
        { }
    }
}
