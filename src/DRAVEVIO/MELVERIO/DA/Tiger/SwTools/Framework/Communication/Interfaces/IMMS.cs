/*
 * Adds string reading and writing of named data points to ICommunication.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces
{
    public interface IMMS : ICommunication
    {
        string Read(string dataPoint);
        void Write(string dataPoint, string value);
    }
}
