namespace AlmeLin.IO
{
    /// <summary>
    /// One entry of a file dialog's filter: a description and an extension without the dot.
    /// </summary>
    public class FileType
    {
        public FileType(string description, string extension)
        {
            Description = description;
            Extension = extension;
        }

        public string Description { get; private set; }
        public string Extension { get; private set; }

        /// <summary>
        /// The filter entry, e.g. "Log files (*.xml)|*.xml".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} (*.{1})|*.{1}", Description, Extension);
        }
    }
}
