/*
 * Computes the three arguments of a Mode command: the target IP from the requested mode, a fixed
 * second value, and a third "true"/"false" string that depends on the target IP.
 */
using System;

namespace TigerLoaderCoreUtils
{
	public static class CommandUtils
    {
        public static string GetDefaultIPForModeCommand(string currentIP, string targetMode)
        {
            // Matching is case-insensitive, so "BootLoader" also selects the fixed bootloader
            // address; a null targetMode throws NullReferenceException before any case is checked.
            switch (targetMode.ToLower())
            {
                case "bootloader":
                {
                    return "192.168.2.10";
                }
                case "application":
                {
                    return currentIP;
                }
                default:
                {
                    throw new Exception(string.Format("{0} is not a valid first argument for Mode command!", targetMode));
                }
            }
        }

        public static string GetSecondArgumentForModeCommand()
        {
            return "90";
        }

        public static string GetThirdArgumentForModeCommand(string targetIPAddress)
        {
            // Returns "false" only for these two fixed addresses, so the bootloader default from
            // above yields "false" while any other IP yields "true".
            if (targetIPAddress == "192.168.2.10" || targetIPAddress == "192.168.0.254")
            {
                return "false";
            }
            return "true";
        }


    }
}
