using System;
using System.Globalization;
using System.Text;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Encoders
{
    /// <summary>
    /// Turns hex text into bytes.
    /// </summary>
    public static class HexEncoder
    {
        /// <summary>
        /// Every two hex digits give one byte; characters that are not hex digits are skipped and
        /// counted in discarded, and an odd last digit is dropped and counted too.
        /// </summary>
        public static byte[] GetBytes(string hexString, out int discarded)
        {
            discarded = 0;
            StringBuilder digits = new StringBuilder();
            foreach (char c in hexString)
            {
                if (Uri.IsHexDigit(c))
                    digits.Append(c);
                else
                    discarded++;
            }
            if (digits.Length % 2 != 0)
            {
                discarded++;
                digits.Length--;
            }
            byte[] bytes = new byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(digits.ToString(i * 2, 2), NumberStyles.HexNumber);
            return bytes;
        }
    }
}
