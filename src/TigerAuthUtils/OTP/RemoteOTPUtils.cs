/*
 * Builds a 16-character one-time password through a key exchange with a remote host. CreateOTP
 * makes a random eight-digit key1, sends it over TCP to the given IP and reads key2 back. It then
 * mixes both keys with a fixed user name through two BaseOTPUtils.HashString passes and keeps
 * every second character from the end. CreateOTP catches any error and returns an empty string in
 * that case. The challenge overload always throws.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Security.Cryptography;
using TigerAuthUtils.Interfaces;

namespace TigerAuthUtils.OTP
{
    class RemoteOTPUtils : IOTPUtils
    {
        public event DebugInfoEventHandler DebugInfoEvent;

        private void ReportDebugInfo(string debugInfo)
        {
            if (null != DebugInfoEvent)
                DebugInfoEvent(debugInfo);
        }

        private string CreateKey1()
        {
            ReportDebugInfo("Generating key1 ... " + Environment.NewLine + Environment.NewLine);

            byte[] randomBytes = new byte[4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(randomBytes);
            // The remainder lies in 0..89999998, so key1 is always eight digits,
            // 10000000..99999998; for example, a random value of 90000000 gives remainder 1 and
            // key1 10000001.
            int num = (int)(BitConverter.ToUInt32(randomBytes, 0) % 89999999u) + 10000000;
            string key1 = num.ToString();
            
            ReportDebugInfo("\tKey1 = " + key1 + Environment.NewLine);
            ReportDebugInfo(Environment.NewLine + "Generating key1 ... Ready" + Environment.NewLine + Environment.NewLine);
            
            return key1;
        }

        private string GetKey2(string ip, string key1)
        {
            ReportDebugInfo("Retrieving key2 ... " + Environment.NewLine + Environment.NewLine);

            string key2 = string.Empty;

            try
            {
                TcpClient tcpc = null;
                NetworkStream tcps = null;
                int port = 30301;
                string rsp = string.Empty;

                tcpc = new TcpClient();
                tcpc.Connect(new IPEndPoint(IPAddress.Parse(ip), port));

                if (!tcpc.Connected)
                    throw new Exception("TCP client not connected!");

                tcps = tcpc.GetStream();

                if (null == tcps)
                    throw new Exception("Failed to get TCP client stream!");

                ReportDebugInfo("\tOpened TCP connection to IP = " + ip + " , port = " + port + Environment.NewLine);

                // Sending key1 as ASCII and then shutting down only the send side tells the peer
                // the request is complete, while the socket stays open to read the reply.
                tcps.Write(Encoding.ASCII.GetBytes(key1.ToCharArray()), 0, key1.Length);
                tcpc.Client.Shutdown(SocketShutdown.Send);

                ReportDebugInfo("\tSent key1 = " + key1 + " to TCP connection" + Environment.NewLine);

                byte[] buffer = new byte[tcpc.ReceiveBufferSize];
                // A single Read returns whatever bytes have arrived so far, which may be fewer
                // than the peer sent; only those bytesRead characters become key2.
                int bytesRead = tcps.Read(buffer, 0, tcpc.ReceiveBufferSize);

                rsp = Encoding.ASCII.GetString(buffer);
                key2 = rsp.Substring(0, bytesRead);

                ReportDebugInfo("\tReceived key2 = " + key2 + " from TCP connection" + Environment.NewLine);

                tcps.Close();
                tcpc.Close();

                ReportDebugInfo(Environment.NewLine + "Retrieving key2 ... Ready" + Environment.NewLine + Environment.NewLine);
            }
            catch (Exception err)
            {
                // Failures in parsing the IP, connecting or exchanging data all surface as this
                // wrapper, which CreateOTP catches.
                throw new Exception("Failed to get key2.", err);
            }

            return key2;
        }

        /// <summary>
        /// Walks the string from its end and keeps the characters at even steps, because sign
        /// cycles 1, 0, back to 1, so steps 0, 2, 4 and so on are taken. With a 40-character input
        /// the result is str[39], str[37] and so on down to str[9]. An input shorter than 31
        /// characters leaves the trailing slots as '\0'.
        /// </summary>
        private string GetOTPFromHashString(string str)
        {
            int strLen = str.Length;
            char[] otpChars = new char[16];
            int sign = 1, otpInd = 0, strInd = 0;

            for(strInd = 0; strInd < strLen; ++strInd)
            {
                if (1 == sign)
                {
                    otpChars[otpInd++] = str[strLen - 1 - strInd];

                    if (16 == otpInd)
                        break;
                }

                if (--sign == -1)
                    sign = 1;
            }

            string otp = new string(otpChars);

            if (otp.Length != 16)
                throw new Exception("OTP has incorrect length.");

            return otp;
        }

        private string GenerateOTP(string user, string key1, string key2)
        {
            string otp = string.Empty;

            ReportDebugInfo("Generating OTP ... " + Environment.NewLine + Environment.NewLine);

            // The first hash covers key2, the user and key1. Its output is extended with both keys
            // passed through BaseOTPUtils.Reverse and hashed again, so both the local and the
            // remote key affect the final value.
            otp = key2 + user + key1;
            otp = BaseOTPUtils.HashString(otp);
            otp += BaseOTPUtils.Reverse(key1);
            otp += BaseOTPUtils.Reverse(key2);
            otp = BaseOTPUtils.HashString(otp);
            otp = GetOTPFromHashString(otp);

            ReportDebugInfo("\tOTP = " + otp + Environment.NewLine);
            ReportDebugInfo(Environment.NewLine + "Generating OTP ... Ready" + Environment.NewLine);

            return otp;
        }

        public string CreateOTP(string ip)
        {
            string otp = string.Empty;

            try
            {
                string key1 = CreateKey1();
                string key2 = GetKey2(ip, key1);
                // The user name fed into the hash is fixed, so only the two keys vary between
                // calls.
                otp = GenerateOTP("FACTORY", key1, key2);
            }
            catch (Exception err)
            {
                ReportDebugInfo("CreateOTP exception: " + err.Message);
            }

            return otp;
        }

        public string CreateOTP(string challenge, string providerName, string additionalParameter)
        {
            throw new NotImplementedException("RemoteOTPUtils does not support this overload!");
        }
    }
}
