/*
 * Implements the file system explorer over the local disk by passing each path straight to
 * System.IO. GetFormattedPath returns its input unchanged, and GetFileDetails wraps each file of a
 * directory in a LocalFileDetail.
 */
using System.Collections.Generic;
using System.IO;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Interfaces;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.IO
{
    public class LocalFileSystemExplorer : IFileSystemExplorer
    {
        #region Public Methods

        public string GetFormattedPath(string path)
        {
            return path;
        }

        public string[] GetDirectories(string path)
        {
            return Directory.GetDirectories(path);
        }

        public string[] GetFiles(string path)
        {
            return Directory.GetFiles(path);
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// Only Directory.GetFiles is walked, so subdirectories never appear in the list. A missing
        /// directory throws DirectoryNotFoundException.
        /// </summary>
        public List<IFileDetail> GetFileDetails(string path)
        {
            var files = new List<IFileDetail>();

            foreach (string file in Directory.GetFiles(path))
            {
                files.Add(new LocalFileDetail(file));

            }
            return files;
        }

        #endregion
    }
}
