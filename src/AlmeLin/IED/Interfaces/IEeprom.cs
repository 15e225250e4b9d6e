namespace AlmeLin.IED.Interfaces
{
    /// <summary>
    /// Gives read-only access to the EEPROM contents as raw bytes.
    /// </summary>
    public interface IEeprom
    {
        /// <summary>
        /// Returns the IED's EEPROM interpreted in code as a byte array.
        /// </summary>
        byte[] Data { get; }
    }
}
