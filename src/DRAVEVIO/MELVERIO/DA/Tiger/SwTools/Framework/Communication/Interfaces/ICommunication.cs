using System;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces
{
    /// <summary>
    /// A connection to a device, found by its handle, with its dialogue kept as a log.
    /// </summary>
    public interface ICommunication
    {
        event CertificateValidationEventHandler CertificateValidationEvent;
        String Handle { get; }
        ISettings Settings { get; }
        Boolean Online { get; }
        Boolean UserLoggedIn { get; }
        ServerMode Server { get; }
        void Connect();
        void Disconnect();
        String GetLog();
        void ClearLog();
    }
}
