namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces
{
    /// <summary>
    /// An FTP(S) session: log in, move around the device's folders and transfer files. Transfers
    /// run in the background and end with FileOperationReadyEvent.
    /// </summary>
    public interface IFTP : ICommunication
    {
        event FileOperationReadyEventHandler FileOperationReadyEvent;
        event StatusEventHandler StatusEvent;
        event ListReadyEventHandler ListReadyEvent;
        /// <summary>
        /// Null until a certificate was received and decided on.
        /// </summary>
        bool? SSLCertificateValid { get; }
        void AuthenticateUser(string userName, string password);
        void WriteFile(string remoteFilePath, string localFilePath);
        void ReadFile(string remoteFilePath, string localFilePath);
        void RemoveFile(string remoteFilePath);
        void CreateDir(string remoteDirPath);
        void RemoveDir(string remoteDirPath);
        void ChangeDir(string remoteDirPath);
        string CurrentDir();
        void Rename(string oldName, string newName);
        /// <summary>
        /// The raw LIST answer for a folder, one line per entry.
        /// </summary>
        string GetList(string remoteDirPath);
    }
}
