/*
 * Lists the Unix, Windows and IED listing formats plus Unknown, which is 3 here.
 */
namespace FTPSUtils.Utils
{
    internal enum FileListStyle
    {
        Unix,
        Windows,
        IED,
        Unknown
    }
}
