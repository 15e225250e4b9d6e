/*
 * Puts path formatting, directory and file listing, existence checks and detailed file lists
 * behind one interface. LocalFileSystemExplorer implements it for the local disk.
 */
using System.Collections.Generic;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Interfaces
{
    public interface IFileSystemExplorer
    {
        string GetFormattedPath(string path);
        string[] GetDirectories(string path);
        string[] GetFiles(string path);
        bool DirectoryExists(string path);
        bool FileExists(string path);
        List<IFileDetail> GetFileDetails(string path);
    }
}
