/*
 * Reports the outcome of a file operation. The outcome uses either a Source and Destination pair
 * or a single Target path, with the operation kind and status.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs
{
    public class FileOperationReadyEventArgs : System.EventArgs
    {
        public FileOperationReadyEventArgs(string source, string destination,
                                           FileOperation operation, FileOperationStatus status)
        {
            Source = source;
            Destination = destination;
            Operation = operation;
            Status = status;
        }

        /// <summary>
        /// Leaves Source and Destination null, while the other constructor leaves Target null, so
        /// handlers must read the properties that match the operation.
        /// </summary>
        public FileOperationReadyEventArgs(string target, FileOperation operation, FileOperationStatus status)
        {
            Target = target;
            Operation = operation;
            Status = status;
        }

        public string Source { get; private set; }
        public string Destination { get; private set; }
        public string Target { get; private set; }
        public FileOperation Operation { get; private set; }
        public FileOperationStatus Status { get; private set; }
    }
}
