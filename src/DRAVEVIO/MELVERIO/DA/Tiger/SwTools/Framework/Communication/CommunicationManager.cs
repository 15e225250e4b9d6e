using System.Collections.Generic;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Foundation;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication
{
    /// <summary>
    /// Creates the connections and keeps them by handle.
    /// </summary>
    public static class CommunicationManager
    {
        private static readonly Dictionary<string, ICommunication> m_communications = new Dictionary<string, ICommunication>();

        /// <summary>
        /// A handle that is in use already gets the new connection.
        /// </summary>
        public static IFTP CreateFTPCommunication(string handle, ISettings settings)
        {
            FTP ftp = new FTP(handle, settings);
            lock (m_communications)
                m_communications[handle] = ftp;
            return ftp;
        }

        public static void RemoveCommunication(string handle)
        {
            lock (m_communications)
                m_communications.Remove(handle);
        }
    }
}
