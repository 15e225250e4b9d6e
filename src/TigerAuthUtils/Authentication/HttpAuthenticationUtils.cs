/*
 * Authenticates a user against an HTTPS server and returns a parsed response object. Authenticate
 * passes the parameters' domain, user name and password to GetServerResponse, and
 * HttpAuthenticationResponse.ParseServerResponse parses the raw text that comes back. Any
 * exception is stored on the response instead of being thrown. Progress text goes out through
 * DebugInfoEvent whenever it has subscribers.
 */
using System;
using System.Text;
using System.Net;
using System.Collections.Specialized;
using TigerAuthUtils.Interfaces;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace TigerAuthUtils.Authentication
{
    class HttpAuthenticationUtils : IAuthenticationUtils
    {
        public event DebugInfoEventHandler DebugInfoEvent;

        /// <summary>
        /// The subscriber check comes first because raising an event with no handlers attached
        /// would throw a NullReferenceException.
        /// </summary>
        private void ReportDebugInfo(string debugInfo)
        {
            if (null != DebugInfoEvent)
                DebugInfoEvent(debugInfo);
        }

        private string GetServerResponse(string domain, string username, string password)
        {
            string response = string.Empty;

            ReportDebugInfo("Getting server response ... " + Environment.NewLine + Environment.NewLine);

            // ServicePointManager is process-wide, so this callback decides certificate checks for
            // every later HTTPS request in the process, not just this one.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificateCallback);

            // A null or empty password selects a GET with domain and user in the query string;
            // otherwise the credentials are posted as form fields.
            if (string.IsNullOrEmpty(password))
            {
                string url = "https://auth-server.example:8443/control/check?user=" + domain + "/" + username;
                AuthenticationWebClient wc = new AuthenticationWebClient(600000);
                // Allows up to three attempts: failures with the counter at 3 and 2 decrement it,
                // and a failure at 1 throws with the last error as the inner exception.
                int retryCntr = 3;

                while (retryCntr > 0)
                {
                    try
                    {
                        ReportDebugInfo("\tRetry counter value = " + retryCntr + " , Downloading web resource from URL = " + url + Environment.NewLine);
                        byte[] data = wc.DownloadData(url);
                        response = Encoding.ASCII.GetString(data);
                        ReportDebugInfo("\tReceived web resource = " + response + Environment.NewLine);
                        ReportDebugInfo(Environment.NewLine + "Getting server response ... Ready" + Environment.NewLine + Environment.NewLine);

                        // Setting zero ends the loop after the first successful download.
                        retryCntr = 0;
                    }
                    catch (Exception err)
                    {
                        if (retryCntr > 1)
                            --retryCntr;
                        else
                            throw new Exception("Failed to get server response.", err);
                    }
                }
            }
            else
            {
                using (WebClient wc = new WebClient())
                {
                    NameValueCollection nvc = new NameValueCollection();

                    nvc.Add("user", username);
                    nvc.Add("group", domain);
                    nvc.Add("pwd", password);

                    byte[] rsp = wc.UploadValues("https://auth-server.example:8443/control/check", "POST", nvc);

                    response = Encoding.UTF8.GetString(rsp);
                }
            }

            return response;
        }

        public IAuthenticationResponse Authenticate(IAuthenticationParameters parameters)
        {
            HttpAuthenticationResponse response = new HttpAuthenticationResponse();

            try
            {
                // Because parameters is read inside the try, a null parameters object is also
                // caught and recorded rather than thrown.
                response.ParseServerResponse(GetServerResponse(parameters.Domain, parameters.UserName, parameters.Password));
            }
            catch (Exception err)
            {
                ReportDebugInfo("Authenticate exception: " + err.Message);
                response.Exception = err;
            }

            return response;
        }

        private static bool ValidateServerCertificateCallback(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // The certificate is accepted only when the chain, name-match and availability checks
            // all reported no errors.
            bool result = sslPolicyErrors == SslPolicyErrors.None;

            return result;
        }
    }
}
