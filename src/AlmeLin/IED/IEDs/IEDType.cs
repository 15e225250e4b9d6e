namespace AlmeLin.IED.IEDs
{
    /// <summary>
    /// Defines the type of the IED.
    /// </summary>
    public enum IEDType
    {
        /// <summary>
        /// Unknown comes last, so default(IEDType) is Tiger.
        /// </summary>
        Tiger, Unknown
    }
}
