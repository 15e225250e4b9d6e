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

        public static string LogFilePath { get; set; }
        public static string OutputFilePath { get; set; }

        public static bool LogFileRequired
        {
            get { return !string.IsNullOrEmpty(LogFilePath); }
        }

        public static void DeleteOutputFile()
        {
            lock (m_lock)
            {
                if (!string.IsNullOrEmpty(OutputFilePath) && File.Exists(OutputFilePath))
                    File.Delete(OutputFilePath);
            }
        }

        public static void WriteLineToOutputFile(string line)
        {
            if (string.IsNullOrEmpty(OutputFilePath))
                return;
            lock (m_lock)
                File.AppendAllText(OutputFilePath, line + Environment.NewLine);
        }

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
