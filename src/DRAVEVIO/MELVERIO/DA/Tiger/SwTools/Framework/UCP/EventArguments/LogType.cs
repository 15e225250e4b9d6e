/*
 * Three log levels, with INFO as the default value.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.UCP.EventArguments
{
    public enum LogType
    {
        INFO, WARNING, ERROR
    }
}
