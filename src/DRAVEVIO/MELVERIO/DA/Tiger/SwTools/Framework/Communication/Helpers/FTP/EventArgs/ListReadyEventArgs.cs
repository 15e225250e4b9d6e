namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs
{
    /// <summary>
    /// A directory listing that has arrived, one raw line per entry.
    /// </summary>
    public class ListReadyEventArgs : System.EventArgs
    {
        public ListReadyEventArgs(string path, string[] lines)
        {
            Path = path;
            Lines = lines;
        }

        public string Path { get; private set; }
        public string[] Lines { get; private set; }
    }
}
