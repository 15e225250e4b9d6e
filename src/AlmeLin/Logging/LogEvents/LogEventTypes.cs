/*
 * Maps each of the five LogEventType values to its concrete event class.
 */
using System;

namespace AlmeLin.Logging.LogEvents {

    internal class LogEventTypes {

        /// <summary>
        /// Returns a Type rather than an instance, so callers can pass it on to reflective
        /// construction.
        /// </summary>
        internal static Type GetType(LogEventType logEventType) {
            if (logEventType == LogEventType.DEBUG) {
                return typeof(DebugLogEvent);
            } else if (logEventType == LogEventType.INFO) {
                return typeof(InfoLogEvent);
            } else if (logEventType == LogEventType.WARNING) {
                return typeof(WarningLogEvent);
            } else if (logEventType == LogEventType.ERROR) {
                return typeof(ErrorLogEvent);
            } else if (logEventType == LogEventType.FATAL) {
                return typeof(FatalLogEvent);
            } else {
                // Reached only for a value that matches none of the five comparisons above, so a
                // new event kind needs its own branch here.
                throw new ArgumentNullException("LogEventType can not be null!");
            }
        }
    }
}
