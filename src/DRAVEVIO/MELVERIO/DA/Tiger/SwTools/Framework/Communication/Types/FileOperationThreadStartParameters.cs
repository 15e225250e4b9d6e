/*
 * Bundles a remote and a local file path into one object that is read-only after construction;
 * being internal, only code in this assembly can create or pass it.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Types
{
    internal class FileOperationThreadStartParameters
    {
        public FileOperationThreadStartParameters(string remoteFilePath, string localFilePath)
        {
            RemoteFilePath = remoteFilePath;
            LocalFilePath = localFilePath;
        }

        public string RemoteFilePath { get; private set; }
        public string LocalFilePath { get; private set; }
    }
}
