using System;
using System.Linq;
using System.Text;
using System.Net.NetworkInformation;
using System.Net;

namespace AlmeLin.Network
{
	/// <summary>
	/// Various utilities related to IP address
	/// </summary>
	public static class IPUtils
	{
		/// <summary>
		/// Tests whether the specified IP Address is valid and no trailing garbage characters are included.
		/// </summary>
		/// <param name="ipAddress">The string to test.</param>
		/// <returns>true if valid; false otherwise</returns>
		public static bool IsValidIPAddress(string ipAddress)
		{
			IPAddress parsedAddress;
			bool result = IPAddress.TryParse(ipAddress, out parsedAddress);
			result = result && parsedAddress.ToString().Equals(ipAddress);
			if (result)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Ping the specified IP address with specified timeout
		/// </summary>
		/// <param name="address">IP address to try</param>
		/// <param name="timeout">Timeout in milliseconds</param>
		/// <returns>True if ping is successful; false otherwise</returns>
		public static bool Ping(IPAddress address, int timeout)
		{
			using (Ping ping = new Ping())
			{
				PingOptions options = new PingOptions();
				// Forty-eight ASCII bytes of payload ("PINGPONG" six times).
				string data = "PINGPONGPINGPONGPINGPONGPINGPONGPINGPONGPINGPONG";
				byte[] buffer = System.Text.Encoding.ASCII.GetBytes(data);
				// Any status other than Success, such as a timeout or an unreachable host, counts as
				// no reply.
				PingReply reply = ping.Send(address, timeout, buffer, options);
				if (reply.Status == IPStatus.Success)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Calculates the network address (network portion of the IP address)
		/// </summary>
		/// <param name="address">IP address to calculate network address for</param>
		/// <param name="subnetMask">Subnet mask to use in calculation</param>
		/// <returns>Network IP Address</returns>
		public static IPAddress GetNetworkAddress(IPAddress address, IPAddress subnetMask)
		{
			byte[] ipAddressBytes = address.GetAddressBytes();
			byte[] subnetMaskBytes = subnetMask.GetAddressBytes();

			// Mixing an IPv4 address (4 bytes) with an IPv6 mask (16 bytes), or the reverse,
			// throws here.
			if (ipAddressBytes.Length != subnetMaskBytes.Length)
			{
				throw new System.ArgumentException("Lengths of IP address and subnet mask do not match.");
			}

			byte[] networkAddressBytes = new byte[ipAddressBytes.Length];
			for (int i = 0; i < networkAddressBytes.Length; i++)
			{
				networkAddressBytes[i] = (byte)(ipAddressBytes[i] & subnetMaskBytes[i]);
			}
			return new IPAddress(networkAddressBytes);
		}

		/// <summary>
		/// Tests whether 2 IP addresses are present in the same subnet
		/// </summary>
		/// <param name="address1">IP Address 1</param>
		/// <param name="address2">IP Address 2</param>
		/// <param name="subnetMask">Subnet mask</param>
		/// <returns>True if IP addresses are in same subnet; false otherwise</returns>
		public static bool IsInSameSubnet(IPAddress address1, IPAddress address2, IPAddress subnetMask)
		{
			IPAddress network1 = GetNetworkAddress(address1, subnetMask);
			IPAddress network2 = GetNetworkAddress(address2, subnetMask);

			return network1.Equals(network2);
		}
		
		/// <summary>
		/// Finds the next IP address which is unused i.e. which fails to respond to ping
		/// Search is 'closed circle' i.e. starts from specified address and continues until the end of id range is reached; then it starts from the beginning
		/// Do not call this function if you do not have exclusive access to the network i.e. other machines might try to find the same IP address simultaneously
		/// </summary>
		/// <param name="address">The starting address for search. This function will find address higher that the specified one</param>
		/// <returns>The next free IP address found</returns>
		public static IPAddress FindNextFreeIPAddress(IPAddress address)
		{
			// Assumes an IPv4 address. Only the fourth byte is changed, so the search stays within
			// x.y.z.1 to x.y.z.254 whatever the real subnet is.
			IPAddress next = address;
			using (Ping ping = new Ping())
			{
				while (true)
				{
					// Increment next ip address
					byte[] theBytes = next.GetAddressBytes();
					theBytes[3]++;

					// If outside of range, go back to beginning
					if (theBytes[3] > 254)
					{
						// From .254 the increment gives 255, which wraps the search round to .1.
						theBytes[3] = 1;
					}
					next = new IPAddress(theBytes);

					// If we are back to the start, throw an exception
					if (next.Equals(address))
					{
						// The starting address itself is never pinged or returned. One full circle
						// with every other address answering ends in a TimeoutException.
						throw new System.TimeoutException("Could not find free IP address");
					}

					// Try ping with short timeout
					PingReply reply = ping.Send(next, 1000);
					if (reply.Status != IPStatus.Success)
					{
						return next;
					}
				}
			}
		}
	}
}
