/*
 * Answers file-system questions about a device by fetching a folder's raw LIST text through the
 * FTP session and parsing it into entries. Every query goes through List, so each call costs one
 * listing round trip. Paths have backslashes turned into slashes first. Name queries filter the
 * parsed entries by their directory flag. Existence checks list the parent folder and look for the
 * last path segment there.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Interfaces;
using FTPSUtils.Utils;
using FTPUtils.Utils;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.IO
{
    /// <summary>
    /// Explorer over a device's file system, reading the folder listings of an FTP session. A
    /// relative path is taken from the session's current folder.
    /// </summary>
    public class FtpFileSystemExplorer : IFileSystemExplorer
    {
        private readonly IFTP m_ftp;

        public FtpFileSystemExplorer(IFTP ftp)
        {
            m_ftp = ftp;
        }

        public string GetFormattedPath(string path)
        {
            // Only separators change and no leading slash is added, so a relative path stays
            // relative; for example "a\b" becomes "a/b".
            return path.Replace('\\', '/');
        }

        /// <summary>
        /// The names of every entry in the folder, files and folders alike.
        /// </summary>
        public string[] GetDirectories(string path)
        {
            return GetNames(path, null);
        }

        public string[] GetFiles(string path)
        {
            return GetNames(path, false);
        }

        public bool DirectoryExists(string path)
        {
            return Exists(path, true);
        }

        public bool FileExists(string path)
        {
            return Exists(path, false);
        }

        public List<IFileDetail> GetFileDetails(string path)
        {
            var details = new List<IFileDetail>();
            foreach (FileDetail entry in List(path))
            {
                // The parsed entry name is stored as FilePath without being joined to the listed
                // folder, and CreateTime fills Modified.
                details.Add(new LocalFileDetail
                {
                    FilePath = entry.Name,
                    Size = entry.Size,
                    Modified = entry.CreateTime,
                    IsDirectory = entry.IsDirectory
                });
            }
            return details;
        }

        private FileDetail[] List(string path)
        {
            return FileDetailParser.GetFileDetails(m_ftp.GetList(GetFormattedPath(path)));
        }

        private string[] GetNames(string path, bool? directories)
        {
            var names = new List<string>();
            foreach (FileDetail entry in List(path))
            {
                if (directories == null || entry.IsDirectory == directories.Value)
                    names.Add(entry.Name);
            }
            return names.ToArray();
        }

        private bool Exists(string path, bool directory)
        {
            // Trailing slashes are removed, so "/a/b/" looks for b in /a. An empty result, as for
            // "/" or "", counts as an existing folder and never as a file.
            string formatted = GetFormattedPath(path).TrimEnd('/');
            if (formatted.Length == 0)
                return directory;

            int index = formatted.LastIndexOf('/');
            // For "/a", index is 0, giving parent "/" and name "a". For "x/y" the parent is "x".
            // For "y" with no slash, index is -1, giving an empty parent string and name "y".
            string parent = index == 0 ? "/" : (index > 0 ? formatted.Substring(0, index) : string.Empty);
            string name = formatted.Substring(index + 1);
            FileDetail[] entries;
            try
            {
                entries = List(parent);
            }
            catch (ServerReplyException ex) when (ex.ExceptionType == ServerReplyException.Type.UnexpectedReply)
            {
                // A refused listing of the parent: the parent, and so the entry, does not exist.
                return false;
            }
            foreach (FileDetail entry in entries)
            {
                // The name must match case-sensitively and the kind must match too, so a file
                // named like the folder asked for does not count.
                if (entry.IsDirectory == directory && string.Equals(entry.Name, name, StringComparison.Ordinal))
                    return true;
            }
            return false;
        }
    }
}
