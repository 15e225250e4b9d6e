using System;

namespace TigerAuthUtils.Interfaces
{
    /// <summary>
    /// One-time password creation; one overload takes a single input, the other three.
    /// </summary>
    public interface IOTPUtils
    {
        event DebugInfoEventHandler DebugInfoEvent;

        /*!
         Creates an OTP based on the keyphrase
         */
        String CreateOTP(String keyphrase);
        /*!
         Creates an OTP based on the challenge, provider name and optionally also the additional parameter.
         */
        String CreateOTP(string challenge, string providerName, string additionalParameter);
    }
}
