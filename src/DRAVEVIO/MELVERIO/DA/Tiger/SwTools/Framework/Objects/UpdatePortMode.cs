/*
 * Chooses TCP that waits for a start command, or TCP or UDP that starts immediately.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Objects
{
    public enum UpdatePortMode
    {
        TCPWaitStartCommand, TCPStartImmediately, UDPStartImmediately
    }
}
