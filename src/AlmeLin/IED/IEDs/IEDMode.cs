namespace AlmeLin.IED.IEDs
{
    /// <summary>
    /// Defines the mode of an IED.
    /// </summary>
    public enum IEDMode
    {
        /// <summary>
        /// Unknown comes last, so default(IEDMode) is Online rather than Unknown.
        /// </summary>
        Online, Offline, Unknown
    }
}
