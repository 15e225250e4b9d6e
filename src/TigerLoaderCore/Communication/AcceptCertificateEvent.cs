/*
 * The handler receives only the certificate validation arguments, with no sender parameter.
 */
using System.Net.Sockets;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs;

namespace TigerLoaderCore.Communication
{
    public delegate void AcceptCertificateEventHandler(CertificateValidationEventArgs args);
}
