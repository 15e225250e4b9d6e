/*
 * Lists the three logger kinds: debug, command line and file.
 */
namespace AlmeLin.Logging.Loggers
{
    public enum LoggerType
    {
        DebugLogger, CommandLineLogger, FileLogger
    }
}
