/*
 * Formats a byte count as text in the largest binary unit it reaches, rounded to two decimals; the
 * Int32 overload widens to Int64 and delegates.
 */
using System;

namespace AlmeLin.Converters
{
    public static class FileSizeConverter
    {
        public static String ToFileSize(Int32 source)
        {
            return ToFileSize(Convert.ToInt64(source));
        }

        public static String ToFileSize(Int64 source)
        {
            Double sourceAsDouble = Convert.ToDouble(source);

            if (sourceAsDouble >= Math.Pow(1024, 3))
                return Math.Round(sourceAsDouble / Math.Pow(1024, 3), 2) + " GB";

            if (sourceAsDouble >= Math.Pow(1024, 2))
                return Math.Round(sourceAsDouble / Math.Pow(1024, 2), 2) + " MB";

            // Units are tested largest first, so 1536 lands here: 1536 / 1024 = 1.5, giving "1.5
            // KB".
            if (sourceAsDouble >= 1024)
                return Math.Round(sourceAsDouble / 1024, 2) + " KB";

            // Values below 1024, negatives included, print unscaled.
            return sourceAsDouble + " Bytes";
        }
    }
}
