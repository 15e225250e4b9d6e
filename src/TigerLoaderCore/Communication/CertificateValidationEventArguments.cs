/*
 * Carries one certificate to event handlers so they can judge it. Valid starts false and changes
 * only if a handler sets it to true.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace TigerLoaderCore.Communication
{
    public class CertificateValidationEventArguments : EventArgs
    {
        #region Properties
        public X509Certificate Certificate { get; private set; }
        public bool Valid { get; set; }
        #endregion

        #region Construction
        public CertificateValidationEventArguments(X509Certificate certificate)
        {
            this.Certificate = certificate;
            this.Valid = false;
        }
        #endregion

        #region Overrides
        public override string ToString()
        {
            // Returns the certificate's own text form.
            return this.Certificate.ToString();
        }
        #endregion
    }
}
