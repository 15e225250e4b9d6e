/*
 * Declares the sender-and-arguments delegate types for file-operation-ready, status, list-ready
 * and certificate-validation events, taking their argument types from the FTP EventArgs namespace.
 */
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces
{
    public delegate void FileOperationReadyEventHandler(object sender, FileOperationReadyEventArgs e);
    public delegate void StatusEventHandler(object sender, StatusEventArgs e);
    public delegate void ListReadyEventHandler(object sender, ListReadyEventArgs e);
    public delegate void CertificateValidationEventHandler(object sender, CertificateValidationEventArgs e);
}
