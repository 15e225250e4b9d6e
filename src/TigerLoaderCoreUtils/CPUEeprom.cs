/*
 * Holds five string fields describing a board (two MAC addresses, hardware revision, serial
 * number, production date) and supplies a fixed placeholder string for each field.
 */
namespace TigerLoaderCoreUtils
{
	/// <summary>
	/// Handles <see href="CPUEeprom"/> attributes.
	/// </summary>
	public class CPUEeprom
	{
		public string RearPortMAC1 { get; set; }
		public string FrontPortMAC2 { get; set; }
		public string HwRevision { get; set; }
		public string SerialNumber { get; set; }
		public string ProductionDate { get; set; }
	}

	/// <summary>
	/// Each property returns the same literal on every read; the placeholders show the expected
	/// layout, such as six hyphen-separated pairs for a MAC and year-month-day for the date.
	/// </summary>
	public static class CPUEepromDefaultValues
    {
        /// <summary>
        /// Shared by both MAC fields, since there is one MAC default rather than one per port.
        /// </summary>
        public static string DefaultMACAddress
        {
            get
            {
                return "00-00-00-00-00-00";
            }
        }
        public static string DefaultHwRevision
        {
            get
            {
                return "X";
            }
        }
        public static string DefaultSerialNumber
        {
            get
            {
                return "XXXXXXXXXXXX";
            }
        }
        public static string DefaultProductionDate
        {
            get
            {
                return "YYYY-MM-DD";
            }
        }

    }
}
