namespace AlmeLin.Network
{
	/// <summary>
	/// Defines a detail associated with a NIC
	/// </summary>
	public class NICDetail
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="detail">Detail name (IP local, Subnet mask, ...)</param>
		/// <param name="value">Detail value</param>
		public NICDetail(string detail, string value)
		{
			// A plain name/value pair for display. Both values are fixed once constructed.
			Detail = detail;
			Value = value;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Detail name (IP local, Subnet mask, ...)
		/// </summary>
		public string Detail
		{
			get;
			private set;
		}

		/// <summary>
		/// Detail value
		/// </summary>
		public string Value
		{
			get;
			private set;
		}

		#endregion
	}
}
