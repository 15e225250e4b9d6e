using System.Text.RegularExpressions;

namespace AlmeLin.Network
{
	/// <summary>
	/// Various utilities related to MAC address
	/// </summary>
	public static class MACUtils
	{
		/// <summary>
		/// Test whether a MAC Address is valid and no trailing garbage characters are included
		/// </summary>
		/// <param name="macAddress">MAC Address to test</param>
		/// <param name="hyphensRequired">Do we require hyphens?</param>
		/// <returns>True if valid; false otherwise</returns>
		public static bool IsValidMAC(string macAddress, bool hyphensRequired)
		{
			// Initially try with hyphens as separators
			Regex r = new Regex(@"^([0-9a-fA-F][0-9a-fA-F]-){5}([0-9a-fA-F][0-9a-fA-F])$", RegexOptions.IgnoreCase);
			// Group 0 is the whole match and is an empty string when nothing matched, so its
			// length decides the result. A null string makes Match throw.
			Match m = r.Match(macAddress);
			string result = m.Groups[0].Value;
			// 17 = six hex pairs plus five hyphens.
			if (result.Length == 17)
			{
				return true; // Full mac address matched :)
			}
			else if (hyphensRequired)
			{
				return false;
			}
			else
			{
				// Try without hyphens as separators
				r = new Regex(@"^([0-9a-fA-F][0-9a-fA-F]){5}([0-9a-fA-F][0-9a-fA-F])$", RegexOptions.IgnoreCase);
				m = r.Match(macAddress);
				result = m.Groups[0].Value;
				// 12 = six hex pairs with no separators.
				if (result.Length == 12)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
	}
}
