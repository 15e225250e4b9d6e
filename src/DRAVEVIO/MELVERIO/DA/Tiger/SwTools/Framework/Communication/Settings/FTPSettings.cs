/*
 * Holds the connection's security mode and passes the host to the base settings. The set of
 * offered TLS versions is one static value, so changing it affects every instance at once, not
 * just this connection.
 */
using System.Security.Authentication;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings
{
    public class FTPSettings : GeneralSettings
    {
        public FTPSettings(string host, SecurityMode security) : base(host)
        {
            Security = security;
        }

        public SecurityMode Security { get; private set; }

        /// <summary>
        /// The TLS versions every FTPS connection offers.
        /// </summary>
        public static SslProtocols EnabledProtocol { get; set; } = SslProtocols.Tls12;
    }
}
