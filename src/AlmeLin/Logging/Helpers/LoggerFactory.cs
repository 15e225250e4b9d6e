using System;
using AlmeLin.Logging.LogEvents;

namespace AlmeLin.Logging.Helpers
{
    // Only used internally
    internal class LoggerFactory
    {
        /// <summary>
        /// Builds a logger by reflection from its source type and level.
        /// </summary>
        internal static object CreateInstance(Type type, string sourceType, LogEventType logLevel)
        {
            return Activator.CreateInstance(type, sourceType, logLevel);
        }

        /// <summary>
        /// Same as the other overload, for loggers that also take their log file path.
        /// </summary>
        internal static object CreateInstance(Type type, string sourceType, LogEventType logLevel, string logFilePath)
        {
            return Activator.CreateInstance(type, sourceType, logLevel, logFilePath);
        }
    }
}
