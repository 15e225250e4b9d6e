/*
 * Converts between SwitchMode values and the string codes "1", "2" and "3" for Normal, HSR and
 * PRP. GetSwitchMode reads a code and falls back to Unknown. The GetValue overloads go the other
 * way and fall back to "1" (Normal) for a mode without a code, or for a mode name that is empty or
 * fails to parse.
 */
using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Diagnostics.Diagnoses
{
    public static class EthernetSwitchModeDiagnoseHelper
    {
        public static SwitchMode GetSwitchMode(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return SwitchMode.Unknown;
            }
            if (value == "1")
            {
                return SwitchMode.Normal;
            }
            if (value == "2")
            {
                return SwitchMode.HSR;
            }
            if (value == "3")
            {
                return SwitchMode.PRP;
            }
            return SwitchMode.Unknown;
        }

        public static string GetValue(SwitchMode switchMode)
        {
            switch (switchMode)
            {
                case SwitchMode.Normal:
                    return "1";
                case SwitchMode.HSR:
                    return "2";

                case SwitchMode.PRP:
                    return "3";
            }
            // Unknown, and any value outside the three named cases, ends here, so it comes back as
            // "1" and not as an Unknown code.
            return "1";
        }

        public static string GetValue(string switchMode)
        {
            if (string.IsNullOrEmpty(switchMode))
            {
                return GetValue(SwitchMode.Normal);
            }
            SwitchMode result;
            try
            {
                // Matching is case-sensitive, e.g. "HSR" yields "2", while "hsr" throws and so
                // yields "1".
                result = (SwitchMode)Enum.Parse(typeof(SwitchMode), switchMode);
            }
            catch (Exception)
            {
                result = SwitchMode.Normal;
            }
            return GetValue(result);
        }
    }
}
