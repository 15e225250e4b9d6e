/*
 * Implements the communication interface over a handle and settings stored at construction,
 * without any I/O: Connect and Disconnect only toggle Online, GetLog always returns an empty
 * string, and ClearLog does nothing. UserLoggedIn and Server are not assigned in this class, so
 * they keep their default values.
 */
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes;
using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Types
{
    public class HTTP : ICommunication
    {
        public HTTP(String handle, ISettings settings)
        {
            Handle = handle;
            Settings = settings;
        }

        public event CertificateValidationEventHandler CertificateValidationEvent;
        public String Handle { get; private set; }
        public ISettings Settings { get; private set; }
        public Boolean Online { get; private set; }
        public Boolean UserLoggedIn { get; private set; }
        public ServerMode Server { get; private set; }

        public void Connect() { Online = true; }
        public void Disconnect() { Online = false; }
        public String GetLog() { return String.Empty; }
        public void ClearLog() { }
    }
}
