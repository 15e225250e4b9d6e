/*
 * Lists FTP, HTTP and MMS as the communication kinds.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Types
{
    public enum CommunicationType
    {
        FTP, HTTP, MMS
    }
}
