namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs
{
    /// <summary>
    /// Progress of a running file operation: the bytes moved so far out of the total.
    /// </summary>
    public class StatusEventArgs : System.EventArgs
    {
        public StatusEventArgs(string target, FileOperation operation, long bytesTransferred, long totalBytes)
        {
            Target = target;
            Operation = operation;
            BytesTransferred = bytesTransferred;
            TotalBytes = totalBytes;
        }

        public string Target { get; private set; }
        public FileOperation Operation { get; private set; }
        public long BytesTransferred { get; private set; }
        public long TotalBytes { get; private set; }
    }
}
