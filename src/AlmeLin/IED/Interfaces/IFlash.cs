namespace AlmeLin.IED.Interfaces
{
    /// <summary>
    /// Unlike IEeprom, the flash contents are exposed as text.
    /// </summary>
    public interface IFlash
    {
        /// <summary>
        /// Returns the IED's flash interpreted in code as a string.
        /// </summary>
        string Data { get; }
    }
}
