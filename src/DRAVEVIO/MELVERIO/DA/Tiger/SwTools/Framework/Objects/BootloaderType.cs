/*
 * Unknown is listed first, so it is the default value.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Objects
{
    public enum BootloaderType
    {
        Unknown, Primary, Secondary
    }
}
