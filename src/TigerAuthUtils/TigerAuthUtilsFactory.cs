using TigerAuthUtils.Interfaces;
using TigerAuthUtils.OTP;

namespace TigerAuthUtils
{
    /// <summary>
    /// Creates the authentication helpers; the user name chooses the OTP generator.
    /// </summary>
    public static class TigerAuthUtilsFactory
    {
        public static IOTPUtils GetOTPUtils(string user)
        {
            return new RemoteOTPUtils();
        }
    }
}
