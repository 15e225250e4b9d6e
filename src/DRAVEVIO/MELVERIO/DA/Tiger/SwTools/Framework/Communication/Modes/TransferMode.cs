/*
 * Text is 0 and Binary is 1, the reverse of TransferModeEnum.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes
{
    public enum TransferMode
    {
        Text, Binary
    }
}
