/*
 * Formats pieces of log text: a timestamp to whole seconds, without milliseconds, and a source
 * label joining type and method.
 */
using System;

namespace AlmeLin.Logging.Helpers {
    internal class StringFactory {

        internal static string GetTimestampString(DateTime timestamp) {
			return timestamp.ToString("dd.MM.yyyy HH:mm:ss");
		}
        
        internal static string GetSourceString(string sourceType, string callingMethod) {
            // For example, "Parser" and "Run" give "Parser.Run".
            return sourceType + "." + callingMethod;
        }
    }
}
