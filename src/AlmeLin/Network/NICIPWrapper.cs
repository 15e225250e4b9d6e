using System.Net;
using System.Net.NetworkInformation;

namespace AlmeLin.Network
{
	/// <summary>
	/// Contains various IP and related objects
	/// </summary>
	public class NICIPWrapper
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="ipV4Address">IPv4 address</param>
		/// <param name="subnetMask">Subnet mask</param>
		public NICIPWrapper(IPAddress ipV4Address, IPAddress subnetMask)
		{
			IPV4Address = ipV4Address;
			SubnetMask = subnetMask;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Get a string representation of the NIC IP stuff
		/// </summary>
		/// <returns>A string representation of this IP</returns>
		public override string ToString()
		{
			return string.Format("{0} / {1}",
				IPV4Address,
				SubnetMask);
		}

		#endregion

		#region Properties

		/// <summary>
		/// IPv4 address of this NIC
		/// </summary>
		public IPAddress IPV4Address
		{
			get;
			private set;
		}

		/// <summary>
		/// Subnet mask to use when calculating subnets
		/// </summary>
		public IPAddress SubnetMask
		{
			get;
			private set;
		}

		#endregion
	}
}
