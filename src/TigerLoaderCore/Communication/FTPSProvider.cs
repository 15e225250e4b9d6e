using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using TigerLoaderCore.IO;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Modes;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Exceptions;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Interfaces;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.IO;
using TigerAuthUtils;
using TigerLoaderCore.EventCore;

namespace TigerLoaderCore.Communication
{
    /// <summary>
    /// FTPS communication provider.
    /// </summary>
    internal class FTPSProvider : ICommunication
    {
        #region Private members

        private IFTP m_connection;
        private ISettings m_iSettings;
        private FTPSettings m_settings;
        private FileIO m_fileIO;
        private IFileSystemExplorer m_ftpFileSystemExplorer;
        /// <summary>
        /// Delete treats a path that contains this character as a wildcard.
        /// </summary>
        private const char m_asteriskChar = '*';
        /// <summary>
        /// Set by the FileOperationReadyEvent handler and polled by WaitFileOperationToGetReady.
        /// Each waiting operation must reset it before sending its request.
        /// </summary>
        private bool m_loadingOperationReady;
        private bool m_addConnectionLog;

        #endregion

        #region Public members

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="handle"> Class unique handle. </param>
        public FTPSProvider(string handle)
        {
            Handle = handle;
        }

        /// <summary>
        /// 'ReportEvent' event.
        /// </summary>
        public event ReportEventEventHandler ReportEventEvent;

        /// <summary>
        /// 'AcceptCertificate' event.
        /// </summary>
        public event AcceptCertificateEventHandler AcceptCertificateEvent;

        /// <summary>
        /// 'StatusEvent' event.
        /// </summary>
        public event StatusEventHandler StatusEvent;

        /// <summary>
        /// Check ftp connection status.
        /// </summary>
        /// <returns> Returns true if connection is online, false if not. </returns>
        public bool CheckConnection()
        {
            bool result;
            try
            {
                // Before Open or after Close there is no connection. This ends as an error event
                // and a false result.
                if (m_connection == null)
                {
                    throw new NullReferenceException("Connection object is null!");
                }
                ClearConnectionLog();
                result = m_connection.Online;
                string onlineStatus = string.Empty;
                if (result)
                {
                    onlineStatus = "online";
                }
                else
                {
                    onlineStatus = "offline";
                }
                // Offline is also reported as info; only the return value tells online and offline
                // apart.
                ReportInfo(string.Format("Connection check successful, connection is {0}.", onlineStatus));
            }
            catch (Exception ex)
            {
                ReportError(string.Format("FTPSProvider CheckConnection failed. Exception: {0}", ex.Message));
                result = false;
            }
            finally
            {
                // When AddConnectionLog is set, the connection log goes out as one info event
                // after every operation, on success or failure.
                if (m_addConnectionLog && m_connection != null)
                {
                    ReportInfo(m_connection.GetLog());
                }
            }

            return result;
        }

        /// <summary>
        /// Open ftp connection.
        /// </summary>
        /// <param name="settings"> FTP settings. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Open(object settings)
        {
            try
            {
                // This acts on the previous connection, if any, which is still m_connection at
                // this point.
                ClearConnectionLog();
                if (settings != null)
                {
                    if (!(settings is FTPSettings))
                    {
                        throw new Exception("Invalid settings. Only FTP settings are allowed here.");
                    }
                }
                else
                {
                    throw new Exception("Settings object was null.");
                }
                m_settings = (FTPSettings)settings;
                // Only the IP is taken from the caller's settings here, and explicit TLS is fixed.
                // User name and password are used later, at login.
                m_iSettings = new DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings.FTPSettings(m_settings.IP, SecurityMode.ExplicitSSL);
                if (m_connection != null)
                    Close();
                m_connection = CommunicationManager.CreateFTPCommunication(Handle, m_iSettings);
                ReportInfo("FTPS communication created.");

                // Handlers are attached before Connect so that certificate validation and status
                // raised while connecting reach this provider's subscribers.
                m_connection.CertificateValidationEvent += m_connection_CertificateValidationEvent;
                m_connection.FileOperationReadyEvent += m_connection_FileOperationReadyEvent;
                m_connection.StatusEvent += m_connection_StatusEvent;

                m_connection.Connect();
                // SSLCertificateValid has three states. Null means no certificate could be
                // obtained or checked and is reported as an error. False means it is not valid and
                // is reported as a warning. Both return false before any login is attempted.
                if (m_connection.SSLCertificateValid != null && m_connection.SSLCertificateValid.Value)
                {
                    ReportInfo("FTPS communication connected.");
                    if (m_connection.Online)
                    {
                        ReportInfo("FTPS communication online.");
                    }
                    else
                    {
                        throw new Exception("FTPS not online.");
                    }
                }
                else
                {
                    if (m_connection.SSLCertificateValid == null)
                    {
                        ReportError("Failed to get or validate SSL certificate.");
                        return false;
                    }
                    if (!m_connection.SSLCertificateValid.Value)
                    {
                        ReportWarning("SSL certificate is not valid.");
                        return false;
                    }
                }

                // Ftp file system explorer.
                m_ftpFileSystemExplorer = new FtpFileSystemExplorer(m_connection);

                string userName = m_settings.UserName;
                string password = m_settings.Password;
                // With OTP the configured password is not used. A one-time password is created for
                // this user name and device IP on every Open.
                if (m_settings.UseOTP)
                {
                    password = TigerAuthUtilsFactory.GetOTPUtils(userName).CreateOTP(m_settings.IP);
                }
                m_connection.AuthenticateUser(userName, password);
                if (m_connection.UserLoggedIn)
                {
                    ReportInfo("User logged in.");
                }
                else
                {
                    throw new Exception("User not logged in.");
                }

                m_fileIO = new FileIO();
                m_fileIO.ReportEventEvent += new FileIO.ReportEventEventHandler(m_fileIO_ReportEventEvent);
                return true;
            }
            catch (Exception ex)
            {
                ReportError(string.Format("FTPSProvider Open failed. Exception: {0}", ex.Message));
                // Close disconnects, unregisters the handle and sets m_connection to null, so the
                // finally below finds no connection. Close itself reports the connection log when
                // AddConnectionLog is on.
                Close();
                return false;
            }
            finally
            {
                if (m_addConnectionLog && m_connection != null)
                {
                    ReportInfo(m_connection.GetLog());
                }
            }
        }

        /// <summary>
        /// Set ftp settings.
        /// </summary>
        /// <param name="settings"> FTP settings. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool SetSettings(object settings)
        {
            try
            {
                // Reconnects with the new settings. Open handles its own errors and returns false
                // rather than throwing.
                return Open(settings);
            }
            catch (Exception ex)
            {
                ReportError(string.Format("FTPSProvider SetSettings failed. Exception: {0}", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Get ftp settings.
        /// </summary>
        /// <returns> Returns FTP settings, or null if retrieving the settings failed. </returns>
        public object GetSettings()
        {
            // Null until the first Open. After a failed Open it still holds the settings passed
            // in, since they are stored before connecting.
            return m_settings;
        }

        /// <summary>
        /// Close connection to ftpserver.
        /// </summary>
        /// <returns> Returns true if connection closed, false if not. </returns>
        public bool Close()
        {
            ReportInfo("Closing FTPSProvider connection...");
            try
            {
                if (m_connection != null)
                {
                    m_connection.Disconnect();
                    ReportInfo("Disconnected connection.");
                    CommunicationManager.RemoveCommunication(Handle);
                    ReportInfo(string.Format("Removed communication handle {0} from communication manager.", Handle));
                }
            }
            catch (Exception ex)
            {
                ReportError(string.Format("Failed to disconnect connection. Exception message: {0}", ex.Message));
            }
            finally
            {
                if (m_addConnectionLog && m_connection != null)
                {
                    ReportInfo(m_connection.GetLog());
                }
                // Cleared even when Disconnect threw, so every later operation fails its null
                // check until Open succeeds again.
                m_connection = null;
            }
            ReportInfo("Closing FTPSProvider connection... Done.");
            // Always true; a failed disconnect shows only as an error event.
            return true;
        }

        /// <summary>
        /// Deliver a new file located in local computer to remote path.
        /// </summary>
        /// <param name="sourcePath"> Local computer source path. </param>
        /// <param name="destinationPath"> FTP destination path including file name. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Put(string sourcePath, string destinationPath)
        {
            // Reset before WriteFile is issued. A ready flag left true by an earlier operation
            // would let the wait below return at once, and resetting after the call could wipe a
            // ready event that has already arrived.
            m_loadingOperationReady = false;
            try
            {
                if (m_connection == null)
                {
                    throw new NullReferenceException("Connection object is null!");
                }

                ClearConnectionLog();

                string targetRemoteDir = Path.GetDirectoryName(destinationPath);
                SetTargetRemoteDir(targetRemoteDir);
                ReportInfo(string.Format("Target remote dir set to {0}.", targetRemoteDir));

                // The remote path comes first and the local path second, the reverse of this
                // method's parameter order.
                m_connection.WriteFile(destinationPath, sourcePath);
                WaitFileOperationToGetReady(m_settings.FileTransferTimeoutMilliseconds);

                ReportInfo(string.Format("Successfully uploaded local file {0} to remote location {1}.", sourcePath, destinationPath));
                return true;
            }
            catch (Exception ex)
            {
                ReportError(string.Format("FTPSProvider Put failed. Exception: {0}", ex.Message));
                return false;
            }
            finally
            {
                if (m_addConnectionLog && m_connection != null)
                {
                    ReportInfo(m_connection.GetLog());
                }
            }
        }

        /// <summary>
        /// Download open remote file and save it into local file.
        /// </summary>
        /// <param name="sourcePath"> FTP source file path. </param>
        /// <param name="destinationPath"> Local destination path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Get(string sourcePath, string destinationPath)
        {
            // Reset before ReadFile for the same reason as in Put: a stale true flag would end the
            // wait immediately.
            m_loadingOperationReady = false;
            try
            {
                if (m_connection == null)
                {
                    throw new NullReferenceException("Connection object is null!");
                }

                ClearConnectionLog();

                string targetRemoteDir = Path.GetDirectoryName(sourcePath);
                SetTargetRemoteDir(targetRemoteDir);
                ReportInfo(string.Format("Target remote dir set to {0}.", targetRemoteDir));

                // The remote path comes first here too; for Get that is sourcePath.
                m_connection.ReadFile(sourcePath, destinationPath);

                WaitFileOperationToGetReady(m_settings.FileTransferTimeoutMilliseconds);

                ReportInfo(string.Format("Successfully downloaded remote file {0} to local location {1}.", sourcePath, destinationPath));
                return true;
            }
            catch (Exception ex)
            {
                ReportError(string.Format("FTPSProvider Get failed. Exception: {0}", ex.Message));
                return false;
            }
            finally
            {
                if (m_addConnectionLog && m_connection != null)
                {
                    ReportInfo(m_connection.GetLog());
                }
            }
        }

        /// <summary>
        /// Make a new ftp folder.
        /// </summary>
        /// <param name="folderPath"> FTP server folder path. </param>
        /// <returns> Return true if successful, false if not. </returns>
        public bool MkDir(string folderPath)
        {
            try
            {
                if (m_connection == null)
                {
                    throw new NullReferenceException("Connection object is null!");
                }

                ClearConnectionLog();

                string targetRemoteDir = Path.GetDirectoryName(folderPath);
                SetTargetRemoteDir(targetRemoteDir);
                ReportInfo(string.Format("Target remote dir set to {0}.", targetRemoteDir));

                string folderName = Path.GetFileName(folderPath);
                // Only the last segment is created, inside the directory set above, so the parent
                // must already exist. A folderPath ending in a separator yields an empty name
                // here.
                m_connection.CreateDir(folderName);
                ReportInfo(string.Format("Successfully created new remote directory {0}.", folderName));
                return true;
            }
            catch (Exception ex)
            {
                ReportError(string.Format("FTPSProvider MkDir failed. Exception: {0}", ex.Message));
                return false;
            }
            finally
            {
                if (m_addConnectionLog && m_connection != null)
                {
                    ReportInfo(m_connection.GetLog());
                }
            }
        }

        /// <summary>
        /// Check if a file or directory exists in the server cache.
        /// </summary>
        /// <param name="path"> FTPServer file/directory path. </param>
        /// <returns> Returns true if file/directory exists, false if not or failed. </returns>
        public bool Exist(string path)
        {
            try
            {
                if (m_connection == null)
                {
                    throw new NullReferenceException("Connection object is null!");
                }

                ClearConnectionLog();

                bool result;
                // A path with no extension counts as a directory. A directory name containing a
                // dot therefore takes the file route, and a file without an extension takes the
                // directory route.
                bool directory = string.IsNullOrEmpty(Path.GetExtension(path));
                // GetDirectoryName returns null for a root path; the path itself is used then.
                string targetRemoteDirPath = Path.GetDirectoryName(path) ?? path; // If it's root, the directory path will be null.
                if (directory)
                {
                    // Keeps all but the last segment, each followed by a backslash and with no
                    // leading separator. Example: "\a\b\c" gives "\a\b" above, which splits into
                    // "a" and "b", leaving "a\". With a single segment the value is left
                    // unchanged.
                    string[] splittedTargetRemoteDirPath = targetRemoteDirPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                    if (splittedTargetRemoteDirPath.Length > 1)
                    {
                        StringBuilder stringBuilder = new StringBuilder();
                        for (int i = 0; i < splittedTargetRemoteDirPath.Length - 1; i++)
                        {
                            stringBuilder.Append(string.Format("{0}\\", splittedTargetRemoteDirPath[i]));
                        }
                        targetRemoteDirPath = stringBuilder.ToString();
                    }

                    SetTargetRemoteDir(targetRemoteDirPath);
                    ReportInfo(string.Format("Target remote dir set to {0}.", targetRemoteDirPath));

                    // DirectoryExists is given the full path without a trailing backslash; only
                    // the file branch passes a bare name.
                    if (path.EndsWith("\\"))
                    {
                        path = path.Substring(0, path.Length - 1);
                    }

                    ReportInfo(string.Format("Checking if remote directory {0} exists.", path));
                    result = m_ftpFileSystemExplorer.DirectoryExists(path);
                    string existString = result ? "exists" : "does not exist";
                    ReportInfo(string.Format("Remote directory {0} {1}.", path, existString));
                }
                else
                {
                    ReportInfo(string.Format("Checking if remote file {0} exists.", path));
                    SetTargetRemoteDir(targetRemoteDirPath);
                    ReportInfo(string.Format("Target remote dir set to {0}.", targetRemoteDirPath));
                    // FileExists receives only the file name, so it depends on the directory set
                    // just above.
                    result = m_ftpFileSystemExplorer.FileExists(Path.GetFileName(path));
                    string existString = result ? "exists" : "does not exist";
                    ReportInfo(string.Format("Remote file {0} {1}.", path, existString));
                }
                return result;
            }
            catch (ServerReplyException ex) when (ex.ExceptionType == ServerReplyException.Type.UnexpectedReply)
            {
                // The device refused to change to the parent folder: the parent, and so the path,
                // does not exist.
                ReportInfo(string.Format("Remote path {0} does not exist.", path));
                return false;
            }
            catch (Exception ex)
            {
                ReportError(string.Format("FTPSProvider Exist failed. Exception: {0}", ex.Message));
                return false;
            }
            finally
            {
                if (m_addConnectionLog && m_connection != null)
                {
                    ReportInfo(m_connection.GetLog());
                }
            }
        }

        /// <summary>
        /// Delete file or files or directory or directories recursively.
        /// </summary>
        /// <param name="path"> FTPServer file or folder path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Delete(string path)
        {
            m_loadingOperationReady = false;
            try
            {
                if (m_connection == null)
                {
                    throw new NullReferenceException("Connection object is null!");
                }

                ClearConnectionLog();

                // The order of tests matters. A path without an extension is taken as a directory
                // before the asterisk check, so "\dir\*" goes to the directory branch and only
                // patterns like "*.bin" reach DeleteFiles.
                if (string.IsNullOrEmpty(Path.GetExtension(path))) // Doesn't have file extension so it must be a directory.
                {
                    return DeleteDirectoriesRecursively(path);
                }
                else if (path.Contains(m_asteriskChar.ToString()))
                {
                    // Only the entries of that directory that match the pattern are deleted.
                    return DeleteFiles(Path.GetDirectoryName(path), Path.GetFileName(path));
                }
                else
                {
                    // DeleteFile reports its own failure and returns false rather than throwing,
                    // so the catch below does not see it.
                    return DeleteFile(path);
                }
            }
            catch (Exception ex)
            {
                ReportError(string.Format("FTPSProvider Delete failed. Exception: {0}", ex.Message));
                return false;
            }
            finally
            {
                if (m_addConnectionLog && m_connection != null)
                {
                    ReportInfo(m_connection.GetLog());
                }
            }
        }

        /// <summary>
        /// Read IEC 61850 data point. Not supported in this provider.
        /// </summary>
        /// <param name="dataPoint"> Data point in the network. </param>
        /// <param name="variableValue"> Variable value. </param>
        /// <returns> Return true if read successful, false if not. </returns>
        public bool Read(string dataPoint, out string variableValue)
        {
            variableValue = string.Empty;
            string log = string.Empty;
            bool result;
            try
            {
                throw new Exception("FTPSProvider does not support IEC 61850 data point reading.");
            }
            catch (Exception ex)
            {
                ReportError(string.Format("FTPSProvider Read failed. Exception: {0}", ex.Message));
                result = false;
            }

            ReportInfo(log);
            return result;
        }

        /// <summary>
        /// Write IEC 61850 data point. Not supported in this provider.
        /// </summary>
        /// <param name="dataPoint"> Data point in the network. </param>
        /// <param name="data"> Data to write. </param>
        /// <returns> Return true if write successful, false if not. </returns>
        public bool Write(string dataPoint, string data)
        {
            string log = string.Empty;
            bool result;
            try
            {
                throw new Exception("FTPSProvider does not support IEC 61850 data point writing.");
            }
            catch (Exception ex)
            {
                ReportError(string.Format("FTPSProvider Write failed. Exception: {0}", ex.Message));
                result = false;
            }

            ReportInfo(log);
            return result;
        }

        /// <summary>
        /// Rename a file or a directory in the FTP server.
        /// </summary>
        /// <param name="oldFilePath"> Preexisting file path. </param>
        /// <param name="newFileName"> Corrected file or directory name. Do not include the full path here. </param>
        public bool Rename(string oldFilePath, string newFileName)
        {
            try
            {
                if (m_connection == null)
                {
                    throw new NullReferenceException("Connection object is null!");
                }

                ClearConnectionLog();

                string targetRemoteDir = Path.GetDirectoryName(oldFilePath);
                SetTargetRemoteDir(targetRemoteDir);
                ReportInfo(string.Format("Target remote dir set to {0}.", targetRemoteDir));

                string oldFileName = Path.GetFileName(oldFilePath);
                // newFileName is a bare name, so the item stays in the same remote directory as
                // before.
                m_connection.Rename(oldFileName, newFileName);
                ReportInfo(string.Format("Successfully renamed remote file {0} to {1}.", oldFileName, newFileName));
                return true;
            }
            catch (Exception ex)
            {
                ReportError(string.Format("FTPSProvider Rename failed. Exception: {0}", ex.Message));
                return false;
            }
            finally
            {
                if (m_addConnectionLog && m_connection != null)
                {
                    ReportInfo(m_connection.GetLog());
                }
            }
        }

        /// <summary>
        /// Get file details.
        /// </summary>
        /// <param name="path"> Remote directory path. </param>
        /// <param name="fileDetails"> File details. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool GetFileDetails(string path, out FTPUtils.Utils.FileDetail[] fileDetails)
        {
            fileDetails = null;
            try
            {
                if (m_connection == null)
                {
                    throw new NullReferenceException("Connection object is null!");
                }

                ClearConnectionLog();

                // path is passed as given; the current remote directory is not changed.
                var files = m_ftpFileSystemExplorer.GetFileDetails(path);
                List<FTPUtils.Utils.FileDetail> fileDetailList = new List<FTPUtils.Utils.FileDetail>();
                foreach (var f in files)
                {
                    fileDetailList.Add(new FTPUtils.Utils.FileDetail(f.IsDirectory, f.Modified, f.FilePath, f.Size));
                }
                // An empty listing gives an empty array; fileDetails stays null only when the call
                // fails.
                fileDetails = fileDetailList.ToArray();
                return true;
            }
            catch (Exception ex)
            {
                ReportError(string.Format("FTPSProvider GetFileDetails failed. Exception: {0}", ex.Message));
                return false;
            }
            finally
            {
                if (m_addConnectionLog && m_connection != null)
                {
                    ReportInfo(m_connection.GetLog());
                }
            }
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
        /// Delete single file.
        /// </summary>
        /// <param name="path"> Remote file path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        private bool DeleteFile(string path)
        {
            // Reset before RemoveFile so a ready flag from an earlier operation cannot end the
            // wait early.
            m_loadingOperationReady = false;

            // Each delete costs at least 500 ms before the request is sent.
            Thread.Sleep(500);
            ReportInfo(string.Format("Trying to delete {0}", path));

            try
            {
                string deleteFileDirectory = Path.GetDirectoryName(path);
                // Going to root first makes deleteFileDirectory resolve from the root, whatever
                // the session's current directory is.
                m_connection.ChangeDir("/");
                m_connection.ChangeDir(deleteFileDirectory);
                string deleteFileName = Path.GetFileName(path);
                m_connection.RemoveFile(deleteFileName);
                // Fixed two-minute limit; the transfer timeout from the settings is not used here.
                WaitFileOperationToGetReady(120000);

                ReportInfo(string.Format("{0} deleted successfully.", path));
            }
            catch (Exception ex)
            {
                ReportError(string.Format("Failed to delete {0}. Exception: {1}", path, ex.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Delete multiple files.
        /// </summary>
        /// <param name="path"> Remote directory path. </param>
        /// <param name="pattern"> File name pattern, '*' standing for any characters. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        private bool DeleteFiles(string path, string pattern)
        {
            try
            {
                // The directory listing serves as the file list. Each entry is combined with path
                // to form the remote file path.
                var directoryContent = m_ftpFileSystemExplorer.GetDirectories(path);
                foreach (var content in directoryContent)
                {
                    // Names without a dot are skipped, so subdirectories stay in place, and so do
                    // files without an extension and names that the pattern does not match.
                    if (content.Contains(".") && Regex.IsMatch(content, "^" + Regex.Escape(pattern).Replace(@"\*", ".*") + "$"))  // Probably a file, but is not guaranteed.
                    {
                        string file = Path.Combine(path, content);
                        if (!DeleteFile(file))
                        {
                            // The first failing file stops the loop. Files already deleted stay
                            // deleted and the rest remain.
                            throw new Exception("Failed to delete file " + file);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ReportError(string.Format("Failed to delete multiple files. Exception: {0}", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Delete multiple directories recursively.
        /// </summary>
        /// <param name="path"> Remote directory path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        private bool DeleteDirectoriesRecursively(string path)
        {
            try
            {
                // The folder itself and, parents first, everything under it.
                List<string> filesInThisDirectory = new List<string> { path };
                for (int i = 0; i < filesInThisDirectory.Count; i++)
                    if (string.IsNullOrEmpty(Path.GetExtension(filesInThisDirectory[i])))
                        foreach (string name in m_ftpFileSystemExplorer.GetDirectories(filesInThisDirectory[i]))
                            filesInThisDirectory.Add(Path.Combine(filesInThisDirectory[i], name));
                ReportInfo(string.Format("Successfully downloaded directory listing from {0}.", path));
                m_connection.ChangeDir("/");
                ReportInfo("Target remote dir changed to root.");
                foreach (string f in filesInThisDirectory)
                {
                    if (!string.IsNullOrEmpty(Path.GetExtension(f))) // File, because has extension.
                    {
                        string deleteFileDirectory = Path.GetDirectoryName(f);
                        if (m_connection.CurrentDir() != deleteFileDirectory)
                        {
                            m_connection.ChangeDir("/");
                            m_connection.ChangeDir(deleteFileDirectory);
                        }
                        m_loadingOperationReady = false;
                        m_connection.RemoveFile(f);
                        WaitFileOperationToGetReady(120000);
                        ReportInfo(string.Format("Successfully deleted remote file {0}.", f));
                    }
                }

                m_connection.ChangeDir("/");
                ReportInfo("Target remote dir changed to root.");
                filesInThisDirectory.Reverse();
                foreach (string d in filesInThisDirectory)
                {
                    if (string.IsNullOrEmpty(Path.GetExtension(d))) // Directory, because doesn't have extension.
                    {
                        string deleteFileDirectory = Path.GetDirectoryName(d);
                        m_connection.ChangeDir("/");
                        m_connection.ChangeDir(deleteFileDirectory);
                        string deleteDirName = Path.GetFileName(d);
                        if (m_ftpFileSystemExplorer.DirectoryExists(deleteDirName))
                        {
                            m_connection.RemoveDir(deleteDirName);
                            ReportInfo(string.Format("Successfully deleted remote folder {0}.", deleteDirName));
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ReportError(string.Format("Failed to delete directories recursively. Exception: {0}", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Delete single directory.
        /// </summary>
        /// <param name="path"> Remote directory path. </param>
        /// <param name="log"> Log string. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        private bool DeleteDirectory(string path, ref string log)
        {
            Thread.Sleep(500);
            log += " Trying to delete " + path + ".\n";

            try
            {
                string deleteDirsName = Path.GetFileName(path);
                m_connection.RemoveDir(deleteDirsName);
                log += path + " deleted successfully.\n";
            }
            catch (Exception ex)
            {
                log += " Failed to delete directory. " + ex.Message + "\n";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Set target remote directory if needed.
        /// </summary>
        /// <param name="targetRemoteDir"> Target remote directory path. </param>
        private void SetTargetRemoteDir(string targetRemoteDir)
        {
            // The current directory is compared as a plain string, so a path that differs only in
            // form, such as a trailing separator, still causes a change. Changing to "/" first
            // makes a relative target resolve from the root rather than from wherever the previous
            // operation left the session.
            if (m_connection.CurrentDir() != targetRemoteDir)
            {
                m_connection.ChangeDir("/");
                m_connection.ChangeDir(targetRemoteDir);
            }
        }

        /// <summary>
        /// Connection certificate validation event.
        /// </summary>
        private void m_connection_CertificateValidationEvent(object sender, CertificateValidationEventArgs e)
        {
            if (AcceptCertificateEvent != null)
            {
                // With no subscriber, the validation arguments are left as the connection set
                // them.
                AcceptCertificateEvent(e);
            }
        }

        /// <summary>
        /// Connection file operation ready event.
        /// </summary>
        private void m_connection_FileOperationReadyEvent(object sender, FileOperationReadyEventArgs e)
        {
            // Signals completion only, not success; the event arguments are not inspected.
            m_loadingOperationReady = true;
        }

        /// <summary>
        /// Connection list ready event.
        /// </summary>
        private void m_connection_ListReadyEvent(object sender, ListReadyEventArgs e)
        {
            m_loadingOperationReady = true;
        }

        /// <summary>
        /// Connection status event.
        /// </summary>
        private void m_connection_StatusEvent(object sender, StatusEventArgs e)
        {
            if (StatusEvent != null)
            {
                StatusEvent(e);
            }
        }

        /// <summary>
        /// Wait file operation to be ready.
        /// </summary>
        /// <param name="timeoutMilliseconds"> Operation timeout. </param>
        private void WaitFileOperationToGetReady(int timeoutMilliseconds)
        {
            // Polls in 100 ms steps until the ready handler sets m_loadingOperationReady, and
            // returns at once if it is already true. With 120000 ms the loop gives up after 1200
            // sleeps and throws. The message divides by 60000 using integer math, so 120000 reads
            // "2 minutes" and 90000 reads "1 minutes". A timeout of 100 ms or less still sleeps
            // once before throwing.
            int sleepTimeMs = 100;
            int waitedSleepTimeMs = 0;
            while (!m_loadingOperationReady)
            {
                Thread.Sleep(sleepTimeMs);
                waitedSleepTimeMs += sleepTimeMs;
                if (waitedSleepTimeMs >= timeoutMilliseconds)
                {
                    throw new Exception(string.Format("File operation not ready in {0} minutes!", (timeoutMilliseconds / (60 * 1000)).ToString()));
                }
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

        /// <summary>
        /// Clear connection log.
        /// </summary>
        private void ClearConnectionLog()
        {
            // Every operation clears the log first, so the log reported in its finally block holds
            // only that operation's entries.
            if (m_connection != null)
            {
                m_connection.ClearLog();
                ReportInfo("Connection log cleared.");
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
            // Write-only. When true, each operation reports the connection log as an info event in
            // its finally block.
            set { m_addConnectionLog = value; }
        }

        #endregion
    }
}
