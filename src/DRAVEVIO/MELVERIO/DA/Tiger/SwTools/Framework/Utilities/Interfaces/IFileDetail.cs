/*
 * Describes a file entry's raw line, path, size, modification time and directory flag, all of them
 * settable.
 */
using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Interfaces
{
    public interface IFileDetail
    {
        string RawLine { get; set; }
        string FilePath { get; set; }
        long Size { get; set; }
        DateTime Modified { get; set; }
        bool IsDirectory { get; set; }
    }
}
