/*
 * Declares an internal event severity and a public two-value overall result.
 */
using TigerLoaderCore.Communication;

namespace TigerLoaderCore.EventCore
{
    enum EventType
    {
        Info,
        Warning,
        Error
    }

    public enum OverallResult
    {
        SUCCESS,
        FAILED,
    }
}
