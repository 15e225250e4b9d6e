namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Misc
{
    /// <summary>
    /// Searches byte arrays for byte patterns.
    /// </summary>
    public static class Patterns
    {
        /// <summary>
        /// Index of the first occurrence of pattern in bytes, or -1.
        /// </summary>
        public static int IndexOf(byte[] bytes, byte[] pattern)
        {
            for (int i = 0; i <= bytes.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && bytes[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }
    }
}
