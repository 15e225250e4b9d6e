namespace AlmeLin.IEDInformation.Definitions
{
    /// <summary>
    /// Defines the menu edition type.
    /// </summary>
    public enum MenuEdition
    {
        /// <summary>
        /// When IED cannot be initialized for any reason, the type is set to 'unknown'.
        /// </summary>
        Unknown,

        /// <summary>
        /// For devices, which don't support the menu at all and cannot display any info.
        /// </summary>
        NotSupported,

        /// <summary>
        /// Legacy format as it was with R7.78 and inital layout release.
        /// </summary>
        LegacyEd1,

        /// <summary>
        /// Layout with brand logo included.
        /// </summary>
        Ed1,

        /// <summary>
        /// Updated layout with states.
        /// </summary>
        Ed2
    }
}
