/*
 * Separates IED software from language software, with IED as the default.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Objects
{
    public enum SoftwareType
    {
        IED, LANGUAGE
    }
}
