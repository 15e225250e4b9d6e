/*
 * SUCCESS is 0 and FAILED is 1, so an unset Result reads as SUCCESS.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.UCP.Enumerations
{
    public enum Result : int
    {
        SUCCESS,
        FAILED
    }
}
