using TigerAuthUtils.Interfaces;
using TigerAuthUtils.OTP;

namespace TigerAuthUtils
{
    /// <summary>
    /// Creates the authentication helpers; every user gets the remote OTP generator.
    /// </summary>
    public static class TigerAuthUtilsFactory
    {
        public static IOTPUtils GetOTPUtils(string user)
        {
            return new RemoteOTPUtils();
        }
    }
}
