/*
 * Sets the contract for a logger: its kind, a LogEventType level, a replaceable list of events, a
 * Log method for adding an event and a Logged event.
 */
using System;
using AlmeLin.Logging.Loggers;
using AlmeLin.Logging.LogEvents;
using AlmeLin.Lists;

namespace AlmeLin.Logging.Interfaces
{
    public interface ILogger
    {
        LoggerType Type { get; }
        LogEventType LogLevel { get; }
        string SourceType { get; }
        SortableBindingList<ILogEvent> LoggedEvents { get; set; }
        event EventHandler Logged;
        string ToString();
        void Log(ILogEvent logEvent);
        /// <summary>
        /// Takes one LogEventType and returns the matching events as a separate
        /// SortableBindingList.
        /// </summary>
        SortableBindingList<ILogEvent> GetLoggedEvents(LogEventType type);
    }
}
