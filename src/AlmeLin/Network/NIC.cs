using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace AlmeLin.Network
{
	/// <summary>
	/// Defines a network interface controller
	/// </summary>
	public class NIC
	{
		#region Private constants

		private const string NOT_AVAILABLE = "Not available.";

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="NI">Network interface to wrap</param>
		public NIC(NetworkInterface NI)
		{
			this.NI = NI;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Converts physical address bytes to a MAC address string
		/// </summary>
		/// <param name="physicalAddress">A physical address</param>
		/// <returns>MAC address</returns>
		private string ConvertToMAC(PhysicalAddress physicalAddress)
		{
			string result = string.Empty;
			if (physicalAddress != null)
			{
				// Convert physical address to MAC address
				byte[] physicalAddressBytes = physicalAddress.GetAddressBytes();
				// Produces upper-case pairs joined by hyphens, e.g. "00-1A-2B-3C-4D-5E". Six bytes
				// give the form IsValidMAC accepts with hyphens required. An address with no bytes
				// gives an empty string.
				for (int i = 0; i < physicalAddressBytes.Length; i++)
				{
					// Convert to hex format
					result += physicalAddressBytes[i].ToString("X2");

					// Add hyphenation
					if (i != physicalAddressBytes.Length - 1)
					{
						result += "-";
					}
				}
			}
			else
			{
				result = "Not Available";
			}
			return result;
		}

		/// <summary>
		/// Gets a collection of all subnet masks for IPv4
		/// </summary>
		/// <returns>Collection of subnet masks</returns>
		private List<IPAddress> GetSubnetMasks()
		{
			List<IPAddress> subnetMasks = new List<IPAddress>();
			if (NI != null && NI.GetIPProperties() != null)
			{
				if (NI.Supports(NetworkInterfaceComponent.IPv4))
				{
					foreach (UnicastIPAddressInformation uipi in NI.GetIPProperties().UnicastAddresses)
					{
						// IPv4 is taken to be any non-loopback address that is not IPv6. Entries
						// without an IPv4 mask are skipped.
						if (!IPAddress.IsLoopback(uipi.Address) && uipi.Address.AddressFamily != AddressFamily.InterNetworkV6)
						{
							// this is IPv4!
							if (uipi.IPv4Mask != null)
							{
								subnetMasks.Add(uipi.IPv4Mask);
							}
						}
					}
				}
			}
			return subnetMasks;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Gets me the IPv4 address from this NIC which is in the same subnet as specified one specified
		/// </summary>
		/// <param name="compareToIPAddress">IP address to compare to</param>
		public IPAddress GetMatchingIPv4Address(IPAddress compareToIPAddress)
		{
			// NICIPWrappers is rebuilt from the adapter on every read, so each use below queries
			// the interface again.
			if (NICIPWrappers.Count == 0)
			{
				return null;
			}
			else if (NICIPWrappers.Count == 1)
			{
				// With a single address no subnet test is made; it is returned even if it is on a
				// different subnet.
				return NICIPWrappers[0].IPV4Address;
			}
			else
			{
				foreach (NICIPWrapper nicIPWrapper in NICIPWrappers)
				{
					if (IPUtils.IsInSameSubnet(nicIPWrapper.IPV4Address, compareToIPAddress, nicIPWrapper.SubnetMask))
					{
						return nicIPWrapper.IPV4Address;
					}
				}
				// With several addresses and no subnet match, the first address is the fallback.
				// Null is returned only when the adapter has no IPv4 address.
				return NICIPWrappers[0].IPV4Address;
			}
		}

		/// <summary>
		/// Tests whether the specific IP address belongs to this NIC i.e. whether it is in the same subnet as any of the address of this NIC
		/// </summary>
		/// <param name="ipAddress">IP address to test</param>
		/// <returns>true if IP address belongs to the NIC; false otherwise</returns>
		public bool IsMatch(string ipAddress)
		{
			IPAddress theAddress;
			// Uses TryParse directly, so short forms such as "10.1" are accepted here even though
			// IsValidIPAddress rejects them.
			if (!IPAddress.TryParse(ipAddress, out theAddress))
			{
				throw new System.Exception(string.Format("{0} is not a valid IP address.", ipAddress));
			}

			if (NICIPWrappers.Count == 0)
			{
				return false;
			}
			else
			{
				foreach (NICIPWrapper nicIPWrapper in NICIPWrappers)
				{
					if (theAddress.AddressFamily == nicIPWrapper.IPV4Address.AddressFamily && IPUtils.IsInSameSubnet(nicIPWrapper.IPV4Address, theAddress, nicIPWrapper.SubnetMask))
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Gets me the subnet mask for the specific IPV4 address
		/// </summary>
		/// <param name="ipV4Address">IPV4 address to return subnet mask for</param>
		/// <returns>Subnet mask for specified IPV4 address</returns>
		public IPAddress GetSubnetMask(IPAddress ipV4Address)
		{
			foreach (NICIPWrapper nicIPWrapper in NICIPWrappers)
			{
				// Needs an exact address match, not a subnet match. Null is returned for an
				// address this adapter does not own.
				if (nicIPWrapper.IPV4Address.Equals(ipV4Address))
				{
					return nicIPWrapper.SubnetMask;
				}
			}
			return null;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The wrapped NI object
		/// </summary>
		public NetworkInterface NI
		{
			get;
			private set;
		}

		/// <summary>
		/// Name of the NIC
		/// </summary>
		public string Name
		{
			get
			{
				if (NI != null)
				{
					return NI.Name;
				}
				return NOT_AVAILABLE;
			}
		}

		/// <summary>
		/// Description of the NIC
		/// </summary>
		public string Description
		{
			get
			{
				if (NI != null)
				{
					return NI.Description;
				}
				return NOT_AVAILABLE;
			}
		}

		/// <summary>
		/// The MAC address of the NIC
		/// </summary>
		public string MAC
		{
			get
			{
				if (NI != null)
				{
					return ConvertToMAC(NI.GetPhysicalAddress());
				}
				return NOT_AVAILABLE;
			}
		}

		/// <summary>
		/// IP and related properties on the NIC
		/// </summary>
		public List<NICIPWrapper> NICIPWrappers
		{
			get
			{
				// A fresh list is returned each time, so changes a caller makes to it are not seen
				// by this object.
				List<NICIPWrapper> nicIPWrappers = new List<NICIPWrapper>();
				if (NI != null && NI.GetIPProperties() != null)
				{
					if (NI.Supports(NetworkInterfaceComponent.IPv4))
					{
						foreach (UnicastIPAddressInformation uipi in NI.GetIPProperties().UnicastAddresses)
						{
							if (!IPAddress.IsLoopback(uipi.Address) && uipi.Address.AddressFamily != AddressFamily.InterNetworkV6)
							{
								// this is IPv4!
								if (uipi.Address != null && uipi.IPv4Mask != null)
								{
									nicIPWrappers.Add(new NICIPWrapper(uipi.Address, uipi.IPv4Mask));
								}
							}
						}
					}
				}
				return nicIPWrappers;
			}
		}

		/// <summary>
		/// Get NICIPWrappers as string
		/// </summary>
		public string NICIPWrappersToString
		{
			get
			{
				StringBuilder nicIPWrapperStringBuilder = new StringBuilder();
				if (NICIPWrappers.Count > 0)
				{
					foreach (NICIPWrapper nicIPWrapper in NICIPWrappers)
					{
						// The builder is empty only before the first item, which gives "a / m, b /
						// m" with no leading separator.
						if (string.IsNullOrEmpty(nicIPWrapperStringBuilder.ToString()))
						{
							nicIPWrapperStringBuilder.Append(nicIPWrapper.ToString());
						}
						else
						{
							nicIPWrapperStringBuilder.Append(string.Format(", {0}", nicIPWrapper.ToString()));
						}
					}
					return nicIPWrapperStringBuilder.ToString();
				}
				else
				{
					return NOT_AVAILABLE;
				}
			}
		}

		/// <summary>
		/// Default gateway on the NIC
		/// </summary>
		public IPAddress DefaultGateway
		{
			get
			{
				if (NI != null && NI.GetIPProperties() != null)
				{
					// The first entry in the adapter's gateway list is returned, whatever its
					// address family. Null means no gateway is listed.
					foreach (GatewayIPAddressInformation gipai in NI.GetIPProperties().GatewayAddresses)
					{
						// Return first gateway
						return gipai.Address;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Get DefaultGateway as string
		/// </summary>
		public string DefaultGatewayToString
		{
			get
			{
				IPAddress defaultGateway = DefaultGateway;
				if (defaultGateway != null)
				{
					return defaultGateway.ToString();
				}
				else
				{
					return NOT_AVAILABLE;
				}
			}
		}

		/// <summary>
		/// Is DHCP enabled on the NIC
		/// </summary>
		public bool DHCPEnabled
		{
			get
			{
				// Returns false rather than throwing when the adapter or its IPv4 properties are
				// missing.
				if (NI != null && NI.GetIPProperties() != null && NI.GetIPProperties().GetIPv4Properties() != null)
				{
					return NI.GetIPProperties().GetIPv4Properties().IsDhcpEnabled;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Get DHCPEnabled as string
		/// </summary>
		public string DHCPEnableToString
		{
			get
			{
				if (DHCPEnabled)
				{
					return "Yes";
				}
				return "No";
			}
		}

		#endregion
	}
}
