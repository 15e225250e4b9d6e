namespace AlmeLin.Reporting
{
    /// <summary>
    /// Represents the list of well-known event types. 
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// An informational event.
        /// </summary>
        Message,

        /// <summary>
        /// A warning.
        /// </summary>
        Warning,

        /// <summary>
        /// An error.
        /// </summary>
        Error
    }
}
