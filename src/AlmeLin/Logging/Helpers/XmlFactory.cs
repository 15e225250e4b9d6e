/*
 * Turns loggers and their logged events into an XML document, and rebuilds loggers from such a
 * document. ConvertToXmlData writes one Logger element per logger and one LogEvent child per
 * event. ConvertToILoggers parses the enum names back, builds each logger by reflection through
 * LoggerFactory from the type LoggerTypes.GetType gives, and recreates each event through
 * LogEventFactory. Levels, timestamps, sources and descriptions come back as written, but an
 * exception returns only as the text of its ToString.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using AlmeLin.Logging.Interfaces;
using AlmeLin.Logging.LogEvents;
using AlmeLin.Logging.Loggers;

namespace AlmeLin.Logging.Helpers
{
    /// <summary>
    /// Loggers and their events to XML and back:
    /// &lt;Loggers&gt;&lt;Logger Type SourceType LogLevel [LogFilePath]&gt;&lt;LogEvent Type Timestamp
    /// Source Description [Exception]/&gt;...&lt;/Logger&gt;&lt;/Loggers&gt;
    /// </summary>
    internal static class XmlFactory
    {
        /// <summary>
        /// The "o" format keeps all ticks and the DateTimeKind, which DateTime.Parse with
        /// RoundtripKind restores on reading.
        /// </summary>
        private const string TimestampFormat = "o";

        internal static XmlDocument ConvertToXmlData(List<ILogger> loggers)
        {
            XmlDocument xmlData = new XmlDocument();
            XmlElement root = xmlData.CreateElement("Loggers");
            xmlData.AppendChild(root);
            foreach (ILogger logger in loggers)
            {
                XmlElement loggerElement = xmlData.CreateElement("Logger");
                loggerElement.SetAttribute("Type", logger.Type.ToString());
                loggerElement.SetAttribute("SourceType", logger.SourceType);
                loggerElement.SetAttribute("LogLevel", logger.LogLevel.ToString());
                // Only file loggers carry a path; the reader looks for this attribute when the
                // type is FileLogger.
                FileLogger fileLogger = logger as FileLogger;
                if (fileLogger != null)
                    loggerElement.SetAttribute("LogFilePath", fileLogger.LogFilePath);
                foreach (ILogEvent logEvent in logger.LoggedEvents)
                {
                    XmlElement eventElement = xmlData.CreateElement("LogEvent");
                    eventElement.SetAttribute("Type", logEvent.Type.ToString());
                    eventElement.SetAttribute("Timestamp", logEvent.Timestamp.ToString(TimestampFormat, CultureInfo.InvariantCulture));
                    // A null source is written as an empty string, so it reads back as empty
                    // rather than null.
                    eventElement.SetAttribute("Source", logEvent.Source ?? string.Empty);
                    eventElement.SetAttribute("Description", logEvent.Description);
                    if (logEvent.Exception != null)
                        eventElement.SetAttribute("Exception", logEvent.Exception.ToString());
                    loggerElement.AppendChild(eventElement);
                }
                root.AppendChild(loggerElement);
            }
            return xmlData;
        }

        internal static List<ILogger> ConvertToILoggers(XmlDocument xmlData)
        {
            List<ILogger> loggers = new List<ILogger>();
            // Enum.Parse throws on an unknown Type or LogLevel name, which ends the whole
            // conversion.
            foreach (XmlElement loggerElement in xmlData.SelectNodes("/Loggers/Logger"))
            {
                LoggerType loggerType = (LoggerType)Enum.Parse(typeof(LoggerType), loggerElement.GetAttribute("Type"));
                LogEventType logLevel = (LogEventType)Enum.Parse(typeof(LogEventType), loggerElement.GetAttribute("LogLevel"));
                string sourceType = loggerElement.GetAttribute("SourceType");
                // File loggers get the overload that also passes their path; all other loggers get
                // only source type and level, matching the two CreateInstance overloads.
                ILogger logger = (ILogger)(loggerType == LoggerType.FileLogger
                    ? LoggerFactory.CreateInstance(LoggerTypes.GetType(loggerType), sourceType, logLevel, loggerElement.GetAttribute("LogFilePath"))
                    : LoggerFactory.CreateInstance(LoggerTypes.GetType(loggerType), sourceType, logLevel));

                foreach (XmlElement eventElement in loggerElement.SelectNodes("LogEvent"))
                {
                    Type eventType = LogEventTypes.GetType((LogEventType)Enum.Parse(typeof(LogEventType), eventElement.GetAttribute("Type")));
                    string description = eventElement.GetAttribute("Description");
                    // Any Exception attribute, even an empty one, recreates an exception; without
                    // the attribute the event has none.
                    ILogEvent logEvent = eventElement.HasAttribute("Exception")
                        ? LogEventFactory.CreateInstance(eventType, description, new Exception(eventElement.GetAttribute("Exception")))
                        : LogEventFactory.CreateInstance(eventType, description);
                    // Timestamp and Source overwrite whatever the freshly built event got on
                    // creation.
                    logEvent.Timestamp = DateTime.Parse(eventElement.GetAttribute("Timestamp"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                    logEvent.Source = eventElement.GetAttribute("Source");
                    // Events go straight into LoggedEvents, bypassing Log, so they are not
                    // filtered by level, written out or announced through Logged.
                    logger.LoggedEvents.Add(logEvent);
                }
                loggers.Add(logger);
            }
            return loggers;
        }
    }
}
