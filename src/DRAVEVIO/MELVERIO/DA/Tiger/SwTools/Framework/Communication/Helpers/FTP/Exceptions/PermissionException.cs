/*
 * Exception for a permission failure, classed by the nested Type enum, whose only member is
 * PermissionDenied.
 */
using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions
{
    public class PermissionException : FtpException<PermissionException.Type>
    {
        /// <summary>
        /// No message or inner exception is set here.
        /// </summary>
        public PermissionException(PermissionException.Type type) : base(type)
        {
            
        }

        public PermissionException(PermissionException.Type type, string message, Exception innerException) : base(type, message, innerException)
        {
        }

        public enum Type
        {
            PermissionDenied
        }
    }
}
