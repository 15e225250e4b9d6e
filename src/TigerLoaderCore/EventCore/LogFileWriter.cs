using System;
using System.IO;

namespace TigerLoaderCore.EventCore
{
    /// <summary>
    /// Writes the output file, which gets every event line as it comes, and the log file, which
    /// gets the whole report and the overall result when a script ends.
    /// </summary>
    internal static class LogFileWriter
    {
        private static readonly object m_lock = new object();

        /// <summary>
        /// Log file path, or null for no log file.
        /// </summary>
        public static string LogFilePath { get; set; }
        /// <summary>
        /// Output file path, or null for no output file.
        /// </summary>
        public static string OutputFilePath { get; set; }

        /// <summary>
        /// True when a log file path is set.
        /// </summary>
        public static bool LogFileRequired
        {
            get { return !string.IsNullOrEmpty(LogFilePath); }
        }

        /// <summary>
        /// Deletes the output file, if there is one.
        /// </summary>
        public static void DeleteOutputFile()
        {
            lock (m_lock)
            {
                if (!string.IsNullOrEmpty(OutputFilePath) && File.Exists(OutputFilePath))
                    File.Delete(OutputFilePath);
            }
        }

        /// <summary>
        /// Appends a line to the output file, if one is set.
        /// </summary>
        /// <param name="line"> Event line. </param>
        public static void WriteLineToOutputFile(string line)
        {
            if (string.IsNullOrEmpty(OutputFilePath))
                return;
            lock (m_lock)
                File.AppendAllText(OutputFilePath, line + Environment.NewLine);
        }

        /// <summary>
        /// Writes the whole report and the overall result into the log file.
        /// </summary>
        /// <param name="result"> Overall result. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public static bool WriteLogFile(OverallResult result)
        {
            try
            {
                File.WriteAllText(LogFilePath, EventStorage.CompleteReport + "Overall result: " + result + Environment.NewLine);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
