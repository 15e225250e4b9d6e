using System;
using System.IO;
using TigerLoaderCore.IO;
using TigerAuthUtils;
using TigerLoaderCore.EventCore;

namespace TigerLoaderCore.Communication
{
    /// <summary>
    /// MMS communication provider.
    /// </summary>
    internal class MMSProvider : ICommunication
    {
        #region Private members

        /// <summary>
        /// Created by Open. Before the first Open it is null, so Close, Read and Write fall into
        /// their catch and return false.
        /// </summary>
        private MMSUtils.MMSConnection m_connection;
        private MMSSettings m_settings;
        private FileIO m_fileIO;
        private bool m_addConnectionLog;

        #endregion

        #region Public members

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="handle"> Class unique handle. </param>
        public MMSProvider(string handle)
        {
            Handle = handle;
        }

        /// <summary>
        /// 'ReportEvent' event.
        /// </summary>
        public event ReportEventEventHandler ReportEventEvent;

        /// <summary>
        /// Check ftp connection status.
        /// </summary>
        /// <returns> Returns true if connection is online, false if not. </returns>
        public bool CheckConnection()
        {
            // Always reports "not implemented" and returns false, so it cannot be used to test the
            // MMS link.
            string log = string.Empty;
            bool result;
            try
            {
                throw new NotSupportedException("The method or operation is not implemented.");
            }
            catch (Exception ex)
            {
                log += "MMSProvider CheckConnection failed. " + ex.Message + "\n";
                result = false;
            }

            ReportInfo(log);
            return result;
        }

        /// <summary>
        /// Open MMS communication.
        /// </summary>
        /// <param name="settings"> MMS settings. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Open(object settings)
        {
            string log = string.Empty;
            bool result;
            try
            {
                if (settings != null)
                {
                    if (!(settings is MMSSettings))
                    {
                        throw new Exception("Invalid settings. Only MMS settings are allowed here.");
                    }
                }
                else
                {
                    throw new Exception("Settings object was null.");
                }
                m_settings = (MMSSettings)settings;
                
                if (m_connection != null)
                    Close();
                // The OTP flag is handed to the connection as is; no one-time password is created
                // in this provider.
                m_connection = new MMSUtils.MMSConnection(m_settings.ServerName, m_settings.IP, m_settings.Password, m_settings.MMSTimeout, m_settings.UseOTP);
                // Connect fills log, replacing its empty value. A failure message from the catch
                // is appended after the connection's own text.
                if (!m_connection.Connect(out log))
                {
                    throw new Exception("Failed to connect MMS.");
                }

                m_fileIO = new FileIO();
                m_fileIO.ReportEventEvent += new FileIO.ReportEventEventHandler(m_fileIO_ReportEventEvent);
                result = true;
            }
            catch (Exception ex)
            {
                log += "MMSProvider Open failed. " + ex.Message + "\n";
                result = false;
            }
            // Success and failure go out alike as one info event; callers tell them apart only by
            // the return value.
            ReportInfo(log);
            return result;
        }

        /// <summary>
        /// Set MMS settings.
        /// </summary>
        /// <param name="settings"> MMS settings. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool SetSettings(object settings)
        {
            string log = string.Empty;
            bool result;

            try
            {
                // Opens a new connection with the given settings and returns Open's result.
                result = Open(settings);
            }
            catch (Exception ex)
            {
                log += "MMSProvider SetSettings failed. " + ex.Message + "\n";
                result = false;
            }

            ReportInfo(log);
            return result;
        }

        /// <summary>
        /// Get MMS settings.
        /// </summary>
        /// <returns> Returns MMS settings, or null if retrieving the settings failed. </returns>
        public object GetSettings()
        {
            // Null until Open has been called with MMSSettings.
            return m_settings;
        }

        /// <summary>
        /// Close MMS communication.
        /// </summary>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Close()
        {
            string log = string.Empty;
            bool result;
            try
            {
                // Unlike the FTPS provider, a failed disconnect returns false here. m_connection
                // is kept, so a later Close calls Disconnect on the same object again.
                if (!m_connection.Disconnect(out log))
                {
                    throw new Exception("Failed to disconnect MMS.");
                }
                result = true;
            }
            catch (Exception ex)
            {
                log += "MMSProvider Close failed. " + ex.Message + "\n";
                result = false;
            }

            ReportInfo(log);
            return result;
        }

        /// <summary>
        /// Deliver a new file located in local computer to remote path. Not supported in this provider.
        /// </summary>
        /// <param name="sourcePath"> Local computer source path. </param>
        /// <param name="destinationPath"> FTP destination path including file name. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Put(string sourcePath, string destinationPath)
        {
            // As with the other file operations here, no exception escapes. The caller gets false
            // and one info event with the reason.
            string log = string.Empty;
            bool result;
            try
            {
                throw new NotSupportedException("The method or operation is not implemented.");
            }
            catch (Exception ex)
            {
                log += "MMSProvider Put failed. " + ex.Message + "\n";
                result = false;
            }

            ReportInfo(log);
            return result;
        }

        /// <summary>
        /// Download open remote file and save it into local file. Not supported in this provider.
        /// </summary>
        /// <param name="sourcePath"> FTP source file path. </param>
        /// <param name="destinationPath"> Local destination path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Get(string sourcePath, string destinationPath)
        {
            string log = string.Empty;
            bool result;
            try
            {
                throw new NotSupportedException("The method or operation is not implemented.");
            }
            catch (Exception ex)
            {
                log += "MMSProvider Get failed. " + ex.Message + "\n";
                result = false;
            }

            ReportInfo(log);
            return result;
        }

        /// <summary>
        /// Make a new ftp folder. Not supported in this provider.
        /// </summary>
        /// <param name="folderPath"> FTP server folder path. </param>
        /// <returns> Return true if successful, false if not. </returns>
        public bool MkDir(string folderPath)
        {
            string log = string.Empty;
            bool result;
            try
            {
                throw new NotSupportedException("The method or operation is not implemented.");
            }
            catch (Exception ex)
            {
                log += "MMSProvider MkDir failed. " + ex.Message + "\n";
                result = false;
            }

            ReportInfo(log);
            return result;
        }

        /// <summary>
        /// Check if a file or directory exists in the server cache. Not supported in this provider.
        /// </summary>
        /// <param name="filePath"> FTPServer file/directory path. </param>
        /// <returns> Returns true if file/directory exists, false if not or failed. </returns>
        public bool Exist(string filePath)
        {
            string log = string.Empty;
            bool result;
            try
            {
                throw new NotSupportedException("The method or operation is not implemented.");
            }
            catch (Exception ex)
            {
                log += "MMSProvider Exist failed. " + ex.Message + "\n";
                result = false;
            }

            ReportInfo(log);
            return result;
        }

        /// <summary>
        /// Delete file or files or directory or directories recursively. Not supported in this provider.
        /// </summary>
        /// <param name="filePath"> FTPServer file or folder path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Delete(string filePath)
        {
            string log = string.Empty;
            bool result;
            try
            {
                throw new NotSupportedException("The method or operation is not implemented.");
            }
            catch (Exception ex)
            {
                log += "MMSProvider Delete failed. " + ex.Message + "\n";
                result = false;
            }

            ReportInfo(log);
            return result;
        }

        /// <summary>
        /// Read IEC 61850 data point.
        /// </summary>
        /// <param name="dataPoint"> Data point in the network. </param>
        /// <param name="variableValue"> Variable value. </param>
        /// <returns> Return true if read successful, false if not. </returns>
        public bool Read(string dataPoint, out string variableValue)
        {
            variableValue = string.Empty;
            string log = string.Empty;
            try
            {
                // MMSObject splits the data point into logical device and variable name. If it
                // throws, log holds only the failure text.
                MMSUtils.MMSObject mmsObject = new MMSUtils.MMSObject(dataPoint);
                // On failure, variableValue holds whatever the connection's Read set, not
                // necessarily an empty string.
                if (!m_connection.Read(mmsObject.LogicalDevice, mmsObject.VariableName, out variableValue, out log))
                {
                    throw new Exception("MMS read failed.");
                }
                return true;
            }
            catch (Exception ex)
            {
                log += "MMSProvider Read failed. " + ex.Message + "\n";
                return false;
            }
            finally
            {
                // Runs on both paths, after any failure text is appended, so the connection's log
                // and the failure reach subscribers as one event.
                ReportInfo(log);
            }
        }

        /// <summary>
        /// Write IEC 61850 data point.
        /// </summary>
        /// <param name="dataPoint"> Data point in the network. </param>
        /// <param name="data"> Data to write. </param>
        /// <returns> Return true if write successful, false if not. </returns>
        public bool Write(string dataPoint, string data)
        {
            string log = string.Empty;
            try
            {
                MMSUtils.MMSObject mmsObject = new MMSUtils.MMSObject(dataPoint);
                // data is sent exactly as given.
                if (!m_connection.Write(mmsObject.LogicalDevice, mmsObject.VariableName, data, out log))
                {
                    throw new Exception("MMS write failed.");
                }
                return true;
            }
            catch (Exception ex)
            {
                log += "MMSProvider Write failed. " + ex.Message + "\n";
                return false;
            }
            finally
            {
                // Reported on both paths as one info event, including when the write fails.
                ReportInfo(log);
            }
        }

        /// <summary>
        /// Rename a file or a directory in the FTP server. Not supported in this provider.
        /// </summary>
        /// <param name="oldFilePath"> Preexisting file path. </param>
        /// <param name="newFileName"> Corrected file or directory name. Do not include the full path here. </param>
        public bool Rename(string oldFilePath, string newFileName)
        {
            string log = string.Empty;
            bool result;
            try
            {
                throw new NotSupportedException("The method or operation is not implemented.");
            }
            catch (Exception ex)
            {
                log += "MMSProvider Rename failed. " + ex.Message + "\n";
                result = false;
            }

            ReportInfo(log);
            return result;
        }

        /// <summary>
        /// Get file details. Not supported in this provider.
        /// </summary>
        /// <param name="path"> Remote directory path. </param>
        /// <param name="fileDetails"> File details. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool GetFileDetails(string path, out FTPUtils.Utils.FileDetail[] fileDetails)
        {
            fileDetails = null;
            string log = string.Empty;
            bool result;
            try
            {
                throw new NotSupportedException("MMS GetFileDetails not supported!");
            }
            catch (Exception ex)
            {
                log += "MMSProvider GetFileDetails failed. " + ex.Message + "\n";
                result = false;
            }

            ReportInfo(log);
            return result;
        }

        #endregion

        #region Private members

        /// <summary>
        /// Raise an info event.
        /// </summary>
        /// <param name="message"> Event message. </param>
        private void ReportInfo(string message)
        {
            ReportEvent(message, EventType.Info);
        }

        /// <summary>
        /// Raise a warning event.
        /// </summary>
        /// <param name="message"> Event message. </param>
        private void ReportWarning(string message)
        {
            ReportEvent(message, EventType.Warning);
        }

        /// <summary>
        /// Raise an error event.
        /// </summary>
        /// <param name="message"> Event message. </param>
        private void ReportError(string message)
        {
            ReportEvent(message, EventType.Error);
        }

        /// <summary>
        /// Raise an event of given type.
        /// </summary>
        /// <param name="message"> Event message. </param>
        /// <param name="type"> Event type. </param>
        private void ReportEvent(string message, EventType type)
        {
            // Every message goes to the event store, the output log file and subscribers, in that
            // order. Subscribers receive the formatted event text.
            LoaderEvent ev = new LoaderEvent(message, type);
            EventStorage.AddEvent(ev);
            LogFileWriter.WriteLineToOutputFile(ev.ToString());

            if (ReportEventEvent != null)
            {
                ReportEventEvent(ev.ToString());
            }
        }

        /// <summary>
        /// Get the data enclosed in quotation marks.
        /// </summary>
        /// <param name="data"> Data with surrounding quotation marks. </param>
        /// <returns> Data without the surrounding quotation marks. </returns>
        private string GetData(string data)
        {
            try
            {
                if (!data[0].Equals('"'))
                {
                    throw new Exception("Invalid syntax, data must begin with quotation mark character.");
                }

                if (!data[data.Length - 1].Equals('"'))
                {
                    throw new Exception("Invalid syntax, data must end with quotation mark character.");
                }

                return data.Substring(1, data.Length - 2);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get data. " + ex.Message);
            }
        }

        /// <summary>
        /// FileIO 'ReportEvent' event.
        /// </summary>
        /// <param name="message"> Event message. </param>
        private void m_fileIO_ReportEventEvent(string message)
        {
            // FileIO messages are relayed as they are, without going to the event store or the log
            // file.
            if (ReportEventEvent != null) // Just relay this event.
            {
                ReportEventEvent(message);
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Class unique handle.
        /// </summary>
        public string Handle { get; private set; }

        /// <summary>
        /// Property to enable adding connection log reports.
        /// </summary>
        public bool AddConnectionLog
        {
            set { m_addConnectionLog = value; }
        }

        #endregion
    }
}
