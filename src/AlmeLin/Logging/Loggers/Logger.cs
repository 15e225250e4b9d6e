using System;
using System.Diagnostics;
using System.IO;
using AlmeLin.Lists;
using AlmeLin.Logging.Helpers;
using AlmeLin.Logging.Interfaces;
using AlmeLin.Logging.LogEvents;

namespace AlmeLin.Logging.Loggers
{
    /// <summary>
    /// Keeps the events at or above its level (a lower LogEventType value is more severe), stamps
    /// them with its source and raises Logged; each logger then writes them out its own way.
    /// </summary>
    public abstract class Logger : ILogger
    {
        protected Logger(LoggerType type, string sourceType, LogEventType logLevel)
        {
            Type = type;
            SourceType = sourceType;
            LogLevel = logLevel;
            LoggedEvents = new SortableBindingList<ILogEvent>();
        }

        public LoggerType Type { get; private set; }
        public LogEventType LogLevel { get; private set; }
        public string SourceType { get; private set; }
        public SortableBindingList<ILogEvent> LoggedEvents { get; set; }
        public event EventHandler Logged;

        public void Log(ILogEvent logEvent)
        {
            if (logEvent.Type > LogLevel)
                return;
            if (string.IsNullOrEmpty(logEvent.Source))
            {
                // The source is the method that logged the event, past LoggerReporter's own frames.
                int frame = 1;
                while (new StackFrame(frame).GetMethod().DeclaringType == typeof(LoggerReporter))
                    frame++;
                logEvent.Source = StringFactory.GetSourceString(SourceType, new StackFrame(frame).GetMethod().Name);
            }
            LoggedEvents.Add(logEvent);
            Write(logEvent);
            if (Logged != null)
                Logged(this, new LoggedEventArgs());
        }

        public SortableBindingList<ILogEvent> GetLoggedEvents(LogEventType type)
        {
            SortableBindingList<ILogEvent> events = new SortableBindingList<ILogEvent>();
            foreach (ILogEvent logEvent in LoggedEvents)
            {
                if (logEvent.Type == type)
                    events.Add(logEvent);
            }
            return events;
        }

        public override string ToString()
        {
            return Type + " " + SourceType + " (" + LogLevel + ")";
        }

        protected abstract void Write(ILogEvent logEvent);
    }

    /// <summary>
    /// Writes events to the debugger's output.
    /// </summary>
    public class DebugLogger : Logger
    {
        public DebugLogger(string sourceType, LogEventType logLevel) : base(LoggerType.DebugLogger, sourceType, logLevel) { }

        protected override void Write(ILogEvent logEvent)
        {
            Debug.WriteLine(logEvent.ToString());
        }
    }

    /// <summary>
    /// Writes events to the console.
    /// </summary>
    public class CommandLineLogger : Logger
    {
        public CommandLineLogger(string sourceType, LogEventType logLevel) : base(LoggerType.CommandLineLogger, sourceType, logLevel) { }

        protected override void Write(ILogEvent logEvent)
        {
            Console.WriteLine(logEvent.ToString());
        }
    }

    /// <summary>
    /// Appends events to its log file, one line each.
    /// </summary>
    public class FileLogger : Logger
    {
        public FileLogger(string sourceType, LogEventType logLevel, string logFilePath) : base(LoggerType.FileLogger, sourceType, logLevel)
        {
            LogFilePath = logFilePath;
        }

        public string LogFilePath { get; private set; }

        protected override void Write(ILogEvent logEvent)
        {
            File.AppendAllText(LogFilePath, logEvent.ToString() + Environment.NewLine);
        }
    }
}
