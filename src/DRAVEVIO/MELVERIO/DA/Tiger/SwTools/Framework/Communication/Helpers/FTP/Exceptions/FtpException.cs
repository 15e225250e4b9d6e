/*
 * Base exception whose ExceptionType holds a value of T naming the kind of failure. Each subclass
 * here passes its own nested enum as T.
 */
using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions
{
    public class FtpException<T> : Exception
    {
        /// <summary>
        /// Without a message, Message keeps the default text of Exception.
        /// </summary>
        public FtpException(T type)
        {
            ExceptionType = type;
        }
        public FtpException(T type, string message) : base(message)
        {
            ExceptionType = type;
        }
        public FtpException(T type, string message, Exception innerException) : base(message, innerException)
        {
            ExceptionType = type;
        }

        public T ExceptionType { get; private set; }
    }
}
