namespace AlmeLin.Update.ReleaseNotes
{
    /// <summary>
    /// Definition of note severity.
    /// </summary>
    public enum NoteSeverity
    {
        /// <summary>
        /// Represents non mandatory notes.
        /// </summary>
        Minor,

        /// <summary>
        /// Represents mandatory notes.
        /// </summary>
        Major
    }
}
