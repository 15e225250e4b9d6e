using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using AlmeLin.Logging.Helpers;
using AlmeLin.Logging.Interfaces;
using AlmeLin.Logging.LogEvents;
using AlmeLin.Logging.Loggers;
using AlmeLin.IO;

namespace AlmeLin.Logging
{
    /// <summary>
    /// Handles sending all events to the logging subsystem via default static logger
    /// </summary>
    public static class LoggingManager
    {
        #region Private vars

        /// <summary>
        /// Used to create new ILoggers if they do not already exist. Set LoggerType property first.
        /// </summary>
        private static LoggerType? _loggerType;

        /// <summary>
        /// Minimum level of events to be logged
        /// </summary>
        private static LogEventType? _logLevel;

        /// <summary>
        /// Path to log file. Set this before using a FileLogger.
        /// </summary>
        private static string _logFilePath;

        /// <summary>
        /// Recipients to send log file to
        /// </summary>
        private static List<string> _recipients;

        /// <summary>
        /// Used to store ILoggers from various sources
        /// </summary>
        private static Dictionary<Type, ILogger> _loggers = new Dictionary<Type, ILogger>();

        #endregion

        #region Events

        /// <summary>
        /// New logger created event
        /// </summary>
        public static event EventHandler NewLoggerCreated;

        #endregion

        #region Private methods

        /// <summary>
        /// Get total number of events logged
        /// </summary>
        /// <returns>Number of events logged</returns>
        private static int GetTotalLoggedEvents()
        {
            int totalLoggedEvents = 0;
            foreach (ILogger logger in _loggers.Values)
            {
                totalLoggedEvents += logger.LoggedEvents.Count;
            }
            return totalLoggedEvents;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Get ILogger for a specified type. If none exist, create new one. Set LoggerType property first.
        /// </summary>
        /// <param name="sourceType">Type to use</param>
        /// <returns>ILogger for source type</returns>
        public static ILogger GetLogger(Type sourceType)
        {
            if (sourceType == null)
            {
                throw new ArgumentNullException("Source type can not be null!");
            }

            // Each source type gets one cached logger. Settings are read only when a logger is
            // created, so later changes to LoggerType, LogLevel or LogFilepath affect only types
            // not yet seen.
            if (_loggers.ContainsKey(sourceType))
            {
                // return existing ILogger for source type
                return _loggers[sourceType];
            }
            else
            {
                // Check if _loggerType was set
                if (_loggerType.HasValue)
                {
                    // LogFilepath is checked only for FileLogger. The checks run in order: logger
                    // type, then path, then level.
                    if (_loggerType.Value == LoggerType.FileLogger)
                    {
                        if (string.IsNullOrEmpty(_logFilePath))
                        {
                            throw new System.Exception("New FileLogger can not be created because LogFilePath property is not set!");
                        }
                    }
                }
                else
                {
                    throw new System.Exception("New logger can not be created because LoggerType property is not set!");
                }

                // Check if we set log level
                if (!_logLevel.HasValue)
                {
                    throw new System.Exception("New logger can not be created because LogLevel property is not set!");
                }

                // Create new ILogger for source type
                ILogger newLogger = null;
                // Case order does not matter. FileLogger differs from the default only by passing
                // the log file path to the factory.
                switch (_loggerType.Value)
                {
                    default:
                        newLogger = (ILogger)LoggerFactory.CreateInstance(
                            LoggerTypes.GetType(_loggerType.Value), sourceType.ToString(), _logLevel.Value);
                        break;
                    case LoggerType.FileLogger:
                        newLogger = (ILogger)LoggerFactory.CreateInstance(
                            LoggerTypes.GetType(_loggerType.Value), sourceType.ToString(), _logLevel.Value, _logFilePath);
                        break;
                }

                // Add new logger to ILoggers
                _loggers.Add(sourceType, newLogger);

                // Notify listeners
                if (NewLoggerCreated != null)
                {
                    // The logger is cached before listeners are told, so a handler that calls
                    // GetLogger for the same type gets this instance. The sender is null because
                    // the class is static.
                    NewLoggerCreated(null, new NewLoggerCreatedEventArgs(newLogger));
                }

                return newLogger;
            }
        }

        /// <summary>
        /// Creates ILoggers from an XML file
        /// </summary>
        /// <param name="filepath">Path to XML file</param>
        /// <returns>ILoggers contained in XML file</returns>
        public static List<ILogger> Open(string filepath)
        {
            // Load XML
            XmlDocument xmlData = new XmlDocument();
            // A null resolver stops the load from fetching external DTDs or entities.
            xmlData.XmlResolver = null;
            xmlData.Load(filepath);

            // Convert XML to ILoggers. The loaded loggers are returned only and are not added to
            // the cache that GetLogger uses.
            return XmlFactory.ConvertToILoggers(xmlData);
        }

        /// <summary>
        /// Saves _loggers to an XML file at a specified location
        /// </summary>
        /// <param name="filepath">Path to XML file</param>
        public static void Save(string filepath)
        {
            // Writes the loggers cached at this moment. Loggers created later are not in the file.
            XmlFactory.ConvertToXmlData(Loggers).Save(filepath);
        }

        /// <summary>
        /// Send log file to specified recipients
        /// </summary>
        /// <param name="productName">Name of the product (used in email report definition)</param>
        /// <param name="attachments">Attachments to send along - log file, settings file....</param>
        public static void Send(string productName, List<string> attachments)
        {
            // Only null is rejected; an empty recipient list passes this check.
            if (_recipients == null)
            {
                throw new System.Exception("Can not send log file because Recipients property is not set!");
            }

            string subject = productName + " error report";
            StringBuilder emailBody = new StringBuilder();
            // The timestamp is local time, written as day.month.year with a 24-hour clock.
            emailBody.AppendLine("This error report has been automatically generated by " + productName + " in " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"));
            emailBody.AppendLine("");

            AssemblyUtils assemblyUtils = new AssemblyUtils();
            // Version details are added only when there are some to report.
            if (assemblyUtils != null && assemblyUtils.VersionInfos != null && assemblyUtils.VersionInfos.Count > 0)
            {
                emailBody.AppendLine(assemblyUtils.VersionInfosAsString);
            }

            Email.SendMail(_recipients, null, subject, emailBody.ToString(), attachments);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets ILoggers from all sources
        /// </summary>
        public static List<ILogger> Loggers
        {
            get
            {
                // A copy of the cached loggers, so callers cannot change the cache through it.
                List<ILogger> loggers = new List<ILogger>();
                foreach (ILogger logger in _loggers.Values)
                {
                    loggers.Add(logger);
                }
                return loggers;
            }
        }

        /// <summary>
        /// Type of logger. Set this before using a logger. If FileLogger is chosen, LogFilepath must also be set.
        /// </summary>
        public static LoggerType LoggerType
        {
            set
            {
                // The backing fields are nullable so GetLogger can tell "never set" apart from a
                // real value. These properties are write-only.
                _loggerType = value;
            }
        }

        /// <summary>
        /// Level of events to be logged. Set this before using a logger.
        /// </summary>
        public static LogEventType LogLevel
        {
            set
            {
                _logLevel = value;
            }
        }

        /// <summary>
        /// Path to log file. Set this before using a FileLogger.
        /// </summary>
        public static string LogFilepath
        {
            set
            {
                _logFilePath = value;
            }
        }

        /// <summary>
        /// Total number of events logged
        /// </summary>
        public static int TotalLoggedEvents
        {
            get
            {
                // Sums LoggedEvents across all cached loggers, and is 0 when none have been
                // created.
                return GetTotalLoggedEvents();
            }
        }

        /// <summary>
        /// Recipients to send log file to
        /// </summary>
        public static List<string> Recipients
        {
            set
            {
                _recipients = value;
            }
        }

        #endregion
    }
}
