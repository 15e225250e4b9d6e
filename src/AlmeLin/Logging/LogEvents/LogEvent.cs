/*
 * Holds the data every log event carries, with one subclass per severity that fixes its
 * LogEventType. The constructor stamps the creation time from the local clock. Timestamp and
 * Source stay settable, so readers and loggers can fill them in later. Type, description and
 * exception are fixed once the event is built. ToString gives the one-line form that the loggers
 * write out.
 */
using System;
using System.Drawing;
using AlmeLin.Logging.Helpers;
using AlmeLin.Logging.Interfaces;

namespace AlmeLin.Logging.LogEvents
{
    /// <summary>
    /// What every log event holds; the subclasses give the severity.
    /// </summary>
    public abstract class LogEvent : ILogEvent
    {
        protected LogEvent(LogEventType type, string description, Exception exception)
        {
            Type = type;
            Description = description;
            Exception = exception;
            // Local time, not UTC; XmlFactory stores it together with its kind.
            Timestamp = DateTime.Now;
        }

        public LogEventType Type { get; private set; }
        /// <summary>
        /// The public setter lets XmlFactory put back a stored time.
        /// </summary>
        public DateTime Timestamp { get; set; }
        /// <summary>
        /// A new wrapper is built on each read, from the current Timestamp.
        /// </summary>
        public LogEventTimestamp LogEventTimestamp { get { return new LogEventTimestamp(Timestamp); } }
        public string Description { get; private set; }
        public Exception Exception { get; private set; }
        /// <summary>
        /// None of the five classes here sets it, so it stays null for them.
        /// </summary>
        public Bitmap Image { get; protected set; }
        public string Source { get; set; }

        public override string ToString()
        {
            // E.g. a warning with source S, description D and an exception with message M gives
            // the timestamp string followed by "WARNING S: D (M)".
            return StringFactory.GetTimestampString(Timestamp) + " " + Type + " " + Source + ": " + Description +
                (Exception != null ? " (" + Exception.Message + ")" : string.Empty);
        }
    }

    public class DebugLogEvent : LogEvent
    {
        public DebugLogEvent(string description) : base(LogEventType.DEBUG, description, null) { }
        public DebugLogEvent(string description, Exception exception) : base(LogEventType.DEBUG, description, exception) { }
    }

    public class InfoLogEvent : LogEvent
    {
        public InfoLogEvent(string description) : base(LogEventType.INFO, description, null) { }
        public InfoLogEvent(string description, Exception exception) : base(LogEventType.INFO, description, exception) { }
    }

    public class WarningLogEvent : LogEvent
    {
        public WarningLogEvent(string description) : base(LogEventType.WARNING, description, null) { }
        public WarningLogEvent(string description, Exception exception) : base(LogEventType.WARNING, description, exception) { }
    }

    public class ErrorLogEvent : LogEvent
    {
        public ErrorLogEvent(string description) : base(LogEventType.ERROR, description, null) { }
        public ErrorLogEvent(string description, Exception exception) : base(LogEventType.ERROR, description, exception) { }
    }

    public class FatalLogEvent : LogEvent
    {
        public FatalLogEvent(string description) : base(LogEventType.FATAL, description, null) { }
        public FatalLogEvent(string description, Exception exception) : base(LogEventType.FATAL, description, exception) { }
    }
}
