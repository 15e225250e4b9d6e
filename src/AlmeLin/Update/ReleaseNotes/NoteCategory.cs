namespace AlmeLin.Update.ReleaseNotes
{
    /// <summary>
    /// Definition of note category.
    /// </summary>
    public enum NoteCategory
    {
        /// <summary>
        /// Represents notes about new features.
        /// </summary>
        Features,

        /// <summary>
        /// Represents notes about fixes.
        /// </summary>
        Fixes
    }
}
