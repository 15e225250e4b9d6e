/*
 * Holds the day-first format string, with milliseconds after a colon, used when printing log event
 * timestamps.
 */
namespace AlmeLin.Logging.Helpers {

    internal class LogEventTimestampFormat {

        internal static string Format {
            get {
                return "dd.MM.yyyy HH:mm:ss:fff";
            }
        }
    }
}
