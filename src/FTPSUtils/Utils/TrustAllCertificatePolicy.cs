using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace FTPSUtils.Utils
{
    /// <summary>
    /// Accepts every server certificate, so FTPS works against the device's self-signed one.
    /// </summary>
    public class TrustAllCertificatePolicy : ICertificatePolicy
    {
        public bool CheckValidationResult(ServicePoint srvPoint, X509Certificate certificate, WebRequest request, int certificateProblem)
        {
            return true;
        }
    }
}
