/*
 * Carries a certificate to event handlers and gathers their accept or reject decision in Valid.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs
{
    public class CertificateValidationEventArgs : System.EventArgs
    {
        public CertificateValidationEventArgs(X509Certificate certificate)
        {
            Certificate = certificate;
            // Starts rejected, so the certificate is accepted only if a handler sets Valid to
            // true.
            Valid = false;
        }
        public X509Certificate Certificate { get; private set; }
        public bool Valid { get; set; }
    }
}
