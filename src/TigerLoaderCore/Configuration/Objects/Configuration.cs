/*
 * Bundles thirteen settings groups as settable properties, from data points and drive letters
 * through FTP, FTPS, MMS and UCP to retries, timeouts and waiting times. Nothing is created here,
 * so each group keeps its default until assigned.
 */
namespace TigerLoaderCore.Configuration.Objects
{
    /// <summary>
    /// One named configuration: a group of settings for each part of the loader.
    /// </summary>
    public class Configuration
    {
        #region Properties
        public DataPoints DataPoints { get; set; }
        public DriveLetters DriveLetters { get; set; }
        public FileNames FileNames { get; set; }
        public FolderNames FolderNames { get; set; }
        public FTP FTP { get; set; }
        public FTPS FTPS { get; set; }
        public IPAddresses IPAddresses { get; set; }
        public Miscellaneous Miscellaneous { get; set; }
        public MMS MMS { get; set; }
        public Retries Retries { get; set; }
        public Timeouts Timeouts { get; set; }
        public UCP UCP { get; set; }
        public WaitingTimes WaitingTimes { get; set; }
        #endregion
    }
}
