/*
 * Holds the host string passed to the constructor for use through ISettings; Host has a private
 * setter, so it stays fixed afterwards.
 */
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings
{
    public class GeneralSettings : ISettings
    {
        #region Constructors

        public GeneralSettings(string host)
        {
            Host = host;
        }

        #endregion

        #region Properties

        public string Host { get; private set; }
        #endregion
    }
}
