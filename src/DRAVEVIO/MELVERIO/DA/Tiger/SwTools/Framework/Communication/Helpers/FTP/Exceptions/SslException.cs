/*
 * Exception for an SSL problem, classed as a certificate that failed validation or SSL not being
 * supported.
 */
using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions
{
    public class SslException : FtpException<SslException.Type>
    {
        public SslException(SslException.Type type) : base(type)
        {
        }

        public SslException(SslException.Type type, string message, Exception innerException) : base(type, message, innerException)
        {
        }

        public enum Type
        {
            FailedValidation,
            SslNotSupported
        }
    }
}
