/*
 * Adds a server name, a security mode and a timeout to the host-only settings; all except Security
 * are fixed once constructed, while Security can be reassigned later.
 */
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings
{
    public class MMSSettings : GeneralSettings
    {
        #region Constructors

        public MMSSettings(string host, string serverName, SecurityMode security) : base(host)
        {
            ServerName = serverName;
            // Without an explicit timeout, this constructor sets Timeout to 5000.
            Timeout = 5000;
            Security = security;
        }

        public MMSSettings(string host, string serverName, SecurityMode security, int timeout)
            : base(host)
        {
            ServerName = serverName;
            Security = security;
            // The timeout is stored as given, with no range check, so zero or negative values pass
            // through unchanged.
            Timeout = timeout;
        }

        #endregion

        #region Properties
        public string ServerName { get; private set; }
        public SecurityMode Security { get; set; }
        public int Timeout { get; private set; }
        #endregion
    }
}
