/*
 * Carries a typed MMS error. Each constructor records the error kind T. The three that take a
 * return code chain to the matching constructor without one, then set ReturnCode on top, so
 * message and inner-exception handling stay in one place.
 */
using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS.Exceptions
{
    /// <summary>
    /// Base for the typed MMS errors, with the native return code where a call gave one.
    /// </summary>
    public class MmsException<T> : Exception
    {
        public MmsException(T type)
        {
            ExceptionType = type;
        }
        public MmsException(T type, string message) : base(message)
        {
            ExceptionType = type;
        }
        public MmsException(T type, string message, Exception innerException) : base(message, innerException)
        {
            ExceptionType = type;
        }
        public MmsException(T type, int returnCode) : this(type)
        {
            ReturnCode = returnCode;
        }
        public MmsException(T type, string message, int returnCode) : this(type, message)
        {
            ReturnCode = returnCode;
        }
        public MmsException(T type, string message, Exception innerException, int returnCode) : this(type, message, innerException)
        {
            ReturnCode = returnCode;
        }

        public T ExceptionType { get; private set; }
        /// <summary>
        /// Stays at the default 0 when one of the three constructors without a return code was
        /// used.
        /// </summary>
        public int ReturnCode { get; private set; }
    }
}
