/*
 * Bundles a handle string, its ICommunication object and a timeout string into one record. All
 * three are set only in the constructor and are read-only outside the class.
 */
using TigerLoaderCore.Communication;

namespace TigerLoaderCore.MainCore
{
    internal class CommunicationInstance
    {
        public string Handle { get; private set; }
        public ICommunication Communication { get; private set; }
        public string Timeout { get; private set; }
        public CommunicationInstance(string handle, ICommunication communication, string timeout)
        {
            this.Handle = handle;
            this.Communication = communication;
            this.Timeout = timeout;
        }
    }
}
