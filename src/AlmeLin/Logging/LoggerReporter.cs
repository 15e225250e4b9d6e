using System;
using System.Collections.Generic;
using System.Windows.Forms;

using AlmeLin.Prompts;
using AlmeLin.Logging.Interfaces;
using AlmeLin.Logging.LogEvents;
using AlmeLin.IO;

namespace AlmeLin.Logging
{
    /// <summary>
    /// LoggingManager and ILogger helper class
    /// </summary>
    public static class LoggerReporter
    {
        #region Private methods

        /// <summary>
        /// Prompt user to send error report
        /// </summary>
        private static void PromptToSendErrorReport()
        {
            // Only OK leads to saving and sending. Any other result, Cancel included, does
            // nothing.
            DialogResult dr = PromptUtils.SendErrorReportViaEmail();
            switch (dr)
            {
                case DialogResult.OK:
                    List<FileType> fileTypes = new List<FileType>();
                    fileTypes.Add(new FileType("Log files", "xml"));
                    string logFilePath = BrowseUtils.BrowseFile(DialogType.Save, fileTypes, string.Empty, string.Empty);
                    // An empty path from the file dialog is treated as the user backing out, and
                    // nothing is saved or sent.
                    if (String.IsNullOrEmpty(logFilePath))
                    {
                        break;
                    }
                    // The log must be written before Send so that the attachment exists on disk.
                    LoggingManager.Save(logFilePath);
                    List<string> attachments = new List<string>();
                    attachments.Add(logFilePath);
                    // The configuration file is attached only when ConfigurationFilePath has been
                    // set.
                    if (!string.IsNullOrEmpty(ConfigurationFilePath))
                    {
                        attachments.Add(ConfigurationFilePath);
                    }
                    // Send throws when Recipients has not been set, and that exception reaches the
                    // caller of LogError or LogFatal.
                    LoggingManager.Send(Application.ProductName, attachments);
                    break;
                case DialogResult.Cancel:
                    break;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Logs and displays logging event
        /// </summary>
        /// <param name="logger">ILogger to use</param>
        /// <param name="logEvent">ILogEvent to log</param>
        public static void LogEvent(ILogger logger, ILogEvent logEvent)
        {
            // The event is logged before it is classified, so an unrecognised type is still
            // recorded before the exception below.
            logger.Log(logEvent);

            // Get title
            string title = string.Empty;
            MessageBoxIcon icon;
            // The first matching type wins, so if an event type derives from another listed type,
            // the order of these checks decides its title.
            if (logEvent is InfoLogEvent)
            {
                title = "Information";
                icon = MessageBoxIcon.Information;
            }
            else if (logEvent is WarningLogEvent)
            {
                title = "Warning";
                icon = MessageBoxIcon.Warning;
            }
            else if (logEvent is ErrorLogEvent)
            {
                title = "Error";
                icon = MessageBoxIcon.Error;
            }
            else if (logEvent is FatalLogEvent)
            {
                title = "Fatal error";
                // Fatal events share the Error icon and differ only in the title.
                icon = MessageBoxIcon.Error;
            }
            else if (logEvent is DebugLogEvent)
            {
                // As LogDebug: shown only when ReportDebug is true.
                if (!ReportDebug)
                    return;
                title = "Debug";
                icon = MessageBoxIcon.Information;
            }
            else
            {
                throw new System.Exception("ILogEvent " + logEvent.ToString() + " not recognized.");
            }
            MessageBox.Show(logEvent.Description, title, MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// Logs and displays debug
        /// </summary>
        /// <param name="logger">ILogger to use</param>
        /// <param name="description">Debug description</param>
        public static void LogDebug(ILogger logger, string description)
        {
            logger.Log(new DebugLogEvent(description));
            // Debug events are always logged. The box appears only when ReportDebug is true, and
            // that property is false until it is set.
            if (ReportDebug)
            {
                MessageBox.Show(description, "Debug", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Logs and displays information
        /// </summary>
        /// <param name="logger">ILogger to use</param>
        /// <param name="description">Information description</param>
        public static void LogInfo(ILogger logger, string description)
        {
            logger.Log(new InfoLogEvent(description));
            MessageBox.Show(description, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Logs and displays warning
        /// </summary>
        /// <param name="logger">ILogger to use</param>
        /// <param name="description">Warning description</param>
        public static void LogWarning(ILogger logger, string description)
        {
            logger.Log(new WarningLogEvent(description));
            MessageBox.Show(description, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Logs and displays warning
        /// </summary>
        /// <param name="logger">ILogger to use</param>
        /// <param name="description">Warning description</param>
        /// <param name="exc">Exception</param>
        public static void LogWarning(ILogger logger, string description, Exception exc)
        {
            logger.Log(new WarningLogEvent(description, exc));
            MessageBox.Show(description, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Logs and displays error. Also ask user to send error report via email if necessary
        /// </summary>
        /// <param name="logger">ILogger to use</param>
        /// <param name="description">Error description</param>
        public static void LogError(ILogger logger, string description)
        {
            logger.Log(new ErrorLogEvent(description));
            // MessageBox.Show is modal, so the report prompt appears only after the user closes
            // the error box.
            MessageBox.Show(description, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            PromptToSendErrorReport();
        }

        /// <summary>
        /// Logs and displays error. Also ask user to send error report via email if necessary
        /// </summary>
        /// <param name="logger">ILogger to use</param>
        /// <param name="description">Error description</param>
        /// <param name="exc">Exception</param>
        public static void LogError(ILogger logger, string description, Exception exc)
        {
            logger.Log(new ErrorLogEvent(description, exc));
            MessageBox.Show(description, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            PromptToSendErrorReport();
        }

        /// <summary>
        /// Logs and displays fatal error. Also ask user to send error report via email if necessary
        /// </summary>
        /// <param name="logger">ILogger to use</param>
        /// <param name="description">Fatal Error description</param>
        public static void LogFatal(ILogger logger, string description)
        {
            logger.Log(new FatalLogEvent(description));
            MessageBox.Show(description, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            PromptToSendErrorReport();
        }

        /// <summary>
        /// Logs and displays fatal error. Also ask user to send error report via email if necessary
        /// </summary>
        /// <param name="logger">ILogger to use</param>
        /// <param name="description">Fatal error description</param>
        /// <param name="exc">Exception</param>
        public static void LogFatal(ILogger logger, string description, Exception exc)
        {
            logger.Log(new FatalLogEvent(description, exc));
            MessageBox.Show(description, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            PromptToSendErrorReport();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Have to set this, otherwise debug messages will not be shown
        /// </summary>
        public static bool ReportDebug { get; set; }

        /// <summary>
        /// Configuration file to attach to the email report
        /// </summary>
        public static string ConfigurationFilePath { get; set; }

        #endregion
    }
}
