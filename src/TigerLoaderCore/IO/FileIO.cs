namespace TigerLoaderCore.IO
{
    /// <summary>
    /// Local file work of a connection; its messages reach the connection's subscribers.
    /// </summary>
    internal class FileIO
    {
        public delegate void ReportEventEventHandler(string message);

        public event ReportEventEventHandler ReportEventEvent;

        public FileIO()
        {
        }
    }
}
