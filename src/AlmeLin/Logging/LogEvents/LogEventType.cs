/*
 * Sets severity levels explicitly, from FATAL 1 to DEBUG 6; 3 is unused.
 */
namespace AlmeLin.Logging.LogEvents
{
    public enum LogEventType
    {
        DEBUG = 6, INFO = 5, WARNING = 4, ERROR = 2, FATAL = 1
    }
}
