/*
 * Exception for a problem with an FTP server reply, classed by Type as a malformed reply, a reply
 * other than the expected one, or no reply.
 */
using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions
{
    public class ServerReplyException : FtpException<ServerReplyException.Type>
    {
        public ServerReplyException(ServerReplyException.Type type) : base(type)
        {
        }

        public ServerReplyException(ServerReplyException.Type type, string message, Exception innerException) : base(type, message, innerException)
        {
        }

        public enum Type
        {
            ReplySyntaxError,
            UnexpectedReply,
            NoReply
        }
    }
}
