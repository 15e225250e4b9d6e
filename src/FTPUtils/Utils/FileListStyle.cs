/*
 * Adds NewIED before Unknown, so Unknown is 4 here rather than 3.
 */
namespace FTPUtils.Utils
{
    internal enum FileListStyle
    {
        Unix,
        Windows,
        IED,
        NewIED,
        Unknown
    }
}
