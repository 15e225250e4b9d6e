namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP
{ 
    /// <summary>
    /// A list of all available status enumerations
    /// </summary>
    public enum FileOperationStatus
    {
        /// <summary>
        /// State of one file operation.
        /// </summary>
        Completed, InProgress, Cancelled, Failed
    }

    /// <summary>
    /// A list of all available file operation enumerations
    /// </summary>
    public enum FileOperation
    {
        /// <summary>
        /// Kind of change a file operation makes.
        /// </summary>
        Read, Write, Remove, Rename
    }
}
