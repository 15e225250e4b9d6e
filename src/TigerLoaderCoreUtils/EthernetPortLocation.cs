/*
 * Lists Ethernet port positions, with Undefined as the default value zero.
 */
namespace TigerLoaderCoreUtils
{
    public enum EthernetPortLocation
    {
        Undefined, Rear, Front
    }
}
