/*
 * Maps each of the three LoggerType values to the logger class that implements it.
 */
using System;

namespace AlmeLin.Logging.Loggers {
    
    internal class LoggerTypes {
        
        /// <summary>
        /// Returns a Type rather than an instance, leaving creation to the caller.
        /// </summary>
        internal static Type GetType(LoggerType loggerType) {
            if (loggerType == LoggerType.DebugLogger) {
                return typeof(DebugLogger);
            } else if (loggerType == LoggerType.CommandLineLogger) {
                return typeof(CommandLineLogger);
            } else if (loggerType == LoggerType.FileLogger) {
                return typeof(FileLogger);
            } else {
                // Thrown for any value not matched above, so a new logger kind needs its own
                // branch here.
                throw new ArgumentNullException("LoggerType can not be null!");
            }
        }
    }
}
