/*
 * Names the Tiger bootloader FTP, application FTP, FTPS and MMS servers, a standard FTP server,
 * and Unknown.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes
{
    public enum ServerMode
    {
        TigerBootloaderFTPServer,
        TigerApplicationFTPServer,
        TigerApplicationFTPSServer,
        TigerApplicationMMSServer,
        StandardFTPServer,
        Unknown
    }
}
