using System;
using System.Text;
using System.Security.Cryptography;

namespace TigerAuthUtils.OTP
{
    /// <summary>
    /// Hashing and string helpers shared by the OTP generators.
    /// </summary>
    internal static class BaseOTPUtils
    {
        /// <summary>
        /// SHA-1 of the ASCII bytes of s, as 40 upper-case hex digits.
        /// </summary>
        public static string HashString(string s)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                byte[] hash = sha1.ComputeHash(Encoding.ASCII.GetBytes(s));
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }

        public static string Reverse(string s)
        {
            char[] chars = s.ToCharArray();
            Array.Reverse(chars);
            return new string(chars);
        }
    }
}
