/*
 * Exposes just a read-only host string for connection settings.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces
{
    public interface ISettings
    {
        string Host { get; }
    }
}
