/*
 * Chooses automatic, explicit SSL, implicit SSL or no SSL security.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes
{
    public enum SecurityMode
    {
        Automatic, ExplicitSSL, ImplicitSSL, None
    }
}
