using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Objects;
using TigerLoaderCore.Communication;
using TigerLoaderCore.EventCore;
using TigerLoaderCoreUtils;

namespace TigerLoaderCore.MainCore
{
    /// <summary>
    /// The script commands. Every public method is a command: its arguments are strings, optional
    /// ones have defaults, and its bool result is the command's outcome.
    /// </summary>
    internal class Core
    {
        public delegate void UpdateProgressEventHandler(int progress);
        public delegate void ReportEventEventHandler(string message);
        public delegate void AcceptSSLCertificateEventHandler(CertificateValidationEventArgs args);

        internal event UpdateProgressEventHandler UpdateProgressEvent;
        internal event ReportEventEventHandler ReportEventEvent;
        internal event AcceptSSLCertificateEventHandler AcceptSSLCertificateEvent;

        private readonly Dictionary<string, CommunicationInstance> m_instances = new Dictionary<string, CommunicationInstance>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> m_bases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private string m_ip = string.Empty;
        private bool m_debug;
        private bool m_reportFwUpdateProgress;
        private string m_updateInstructions;
        private string m_ordNum;
        private List<string> m_plusCodes = new List<string>();
        private string m_prodInfo;
        private string m_eeprom;

        /// <summary>
        /// The certificate decision of the last FTPS connection.
        /// </summary>
        internal bool? SSLCertificateValid { get; private set; }

        #region Settings

        /// <summary>
        /// Later path arguments that begin with name\ or name/ resolve under path.
        /// </summary>
        /// <param name="name"> Base name, such as sw. </param>
        /// <param name="path"> Local folder the name stands for. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Base(string name, string path)
        {
            m_bases[name] = path;
            ReportInfo(string.Format("Base {0} is {1}.", name, path));
            return true;
        }

        /// <summary>
        /// Sets the IED address that every Open uses.
        /// </summary>
        /// <param name="ip"> IED IP address. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool SetIP(string ip)
        {
            m_ip = ip;
            return true;
        }

        /// <summary>
        /// Connections add their log to the events.
        /// </summary>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool SetDebug()
        {
            m_debug = true;
            foreach (CommunicationInstance instance in m_instances.Values)
                instance.Communication.AddConnectionLog = true;
            return true;
        }

        /// <summary>
        /// Sets the update file whose FILE lines FwUpdate puts to the IED.
        /// </summary>
        /// <param name="path"> Local update file path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool SetUpdateInstructions(string path)
        {
            return SetExistingFile(ref m_updateInstructions, path, "Update instructions");
        }

        /// <summary>
        /// Sets the product-info file that eeprom7.txt is made from.
        /// </summary>
        /// <param name="path"> Local product-info file path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool SetProdInfo(string path)
        {
            return SetExistingFile(ref m_prodInfo, path, "Product info");
        }

        /// <summary>
        /// Sets the file that is put as eeprom7.txt instead of a generated one.
        /// </summary>
        /// <param name="path"> Local EEPROM file path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool SetEeprom(string path)
        {
            return SetExistingFile(ref m_eeprom, path, "EEPROM file");
        }

        /// <summary>
        /// Sets the order number that flash.txt is made from.
        /// </summary>
        /// <param name="ordNum"> Order number. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool SetOrdNum(string ordNum)
        {
            m_ordNum = ordNum;
            return true;
        }

        /// <summary>
        /// Sets the plus codes that flash.txt is made from.
        /// </summary>
        /// <param name="plusCodes"> Plus codes separated by ';'. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool SetPlusCode(string plusCodes)
        {
            m_plusCodes = new List<string>(plusCodes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            return true;
        }

        /// <summary>
        /// FwUpdate reports its progress as each file is put.
        /// </summary>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool SetReportFwUpdateProgress()
        {
            m_reportFwUpdateProgress = true;
            return true;
        }

        /// <summary>
        /// Sets the log file that gets the whole report and the overall result when a script ends.
        /// </summary>
        /// <param name="path"> Local log file path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool SetLogfile(string path)
        {
            LogFileWriter.LogFilePath = ResolvePath(path);
            return true;
        }

        /// <summary>
        /// Starts a new output file, created or emptied at once; every event line goes into it.
        /// </summary>
        /// <param name="path"> Local output file path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool SetOutputFile(string path)
        {
            string resolved = ResolvePath(path);
            File.WriteAllText(resolved, string.Empty);
            LogFileWriter.OutputFilePath = resolved;
            return true;
        }

        #endregion

        #region Connections

        /// <summary>
        /// Opens an FTPS or MMS connection to the IED at the address SetIP gave.
        /// </summary>
        /// <param name="handle"> Connection handle the later commands use. </param>
        /// <param name="type"> FTPS or MMS. </param>
        /// <param name="timeout"> Timeout in milliseconds. </param>
        /// <param name="user"> FTPS user name, or the MMS server name. </param>
        /// <param name="password"> Password. </param>
        /// <param name="useOTP"> true to log in with a one-time password. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Open(string handle, string type, string timeout, string user = "", string password = "", string useOTP = "false")
        {
            if (m_instances.ContainsKey(handle))
            {
                ReportError(string.Format("Handle {0} is open already.", handle));
                return false;
            }

            ICommunication communication;
            object settings;
            switch (type.ToUpperInvariant())
            {
                case "FTPS":
                    FTPSProvider ftps = new FTPSProvider(handle);
                    ftps.AcceptCertificateEvent += OnAcceptCertificate;
                    communication = ftps;
                    settings = new FTPSettings { IP = m_ip, Timeout = timeout, UserName = user, Password = password, UseOTP = bool.Parse(useOTP) };
                    break;
                case "MMS":
                    communication = new MMSProvider(handle);
                    settings = new MMSSettings { IP = m_ip, Timeout = timeout, ServerName = user, Password = password, UseOTP = bool.Parse(useOTP) };
                    break;
                default:
                    ReportError(string.Format("Unknown connection type {0}. Use FTPS or MMS.", type));
                    return false;
            }

            communication.ReportEventEvent += OnReportEvent;
            communication.AddConnectionLog = m_debug;
            if (!communication.Open(settings))
                return false;
            m_instances.Add(handle, new CommunicationInstance(handle, communication, timeout));
            return true;
        }

        /// <summary>
        /// Closes a connection and forgets its handle.
        /// </summary>
        /// <param name="handle"> Connection handle given to Open. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Close(string handle)
        {
            CommunicationInstance instance = GetInstance(handle);
            if (instance == null)
                return false;
            m_instances.Remove(handle);
            return instance.Communication.Close();
        }

        /// <summary>
        /// Closes every open connection.
        /// </summary>
        /// <returns> Returns true if all were closed, false if not. </returns>
        public bool CloseAll()
        {
            bool result = true;
            foreach (string handle in new List<string>(m_instances.Keys))
                result &= Close(handle);
            return result;
        }

        /// <summary>
        /// Checks that a connection is online.
        /// </summary>
        /// <param name="handle"> Connection handle given to Open. </param>
        /// <returns> Returns true if connection is online, false if not. </returns>
        public bool CheckConnection(string handle)
        {
            CommunicationInstance instance = GetInstance(handle);
            return instance != null && instance.Communication.CheckConnection();
        }

        #endregion

        #region File operations

        /// <summary>
        /// Puts a local file to the IED.
        /// </summary>
        /// <param name="handle"> Connection handle given to Open. </param>
        /// <param name="sourcePath"> Local computer source path. </param>
        /// <param name="destinationPath"> Remote destination path including file name. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Put(string handle, string sourcePath, string destinationPath)
        {
            CommunicationInstance instance = GetInstance(handle);
            return instance != null && instance.Communication.Put(ResolvePath(sourcePath), destinationPath);
        }

        /// <summary>
        /// Gets a remote file from the IED.
        /// </summary>
        /// <param name="handle"> Connection handle given to Open. </param>
        /// <param name="sourcePath"> Remote source file path. </param>
        /// <param name="destinationPath"> Local destination path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Get(string handle, string sourcePath, string destinationPath)
        {
            CommunicationInstance instance = GetInstance(handle);
            return instance != null && instance.Communication.Get(sourcePath, ResolvePath(destinationPath));
        }

        /// <summary>
        /// Makes a remote folder.
        /// </summary>
        /// <param name="handle"> Connection handle given to Open. </param>
        /// <param name="folderPath"> Remote folder path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool MkDir(string handle, string folderPath)
        {
            CommunicationInstance instance = GetInstance(handle);
            return instance != null && instance.Communication.MkDir(folderPath);
        }

        /// <summary>
        /// Checks that a remote file or folder exists.
        /// </summary>
        /// <param name="handle"> Connection handle given to Open. </param>
        /// <param name="path"> Remote file or folder path. </param>
        /// <returns> Returns true if it exists, false if not. </returns>
        public bool Exist(string handle, string path)
        {
            CommunicationInstance instance = GetInstance(handle);
            return instance != null && instance.Communication.Exist(path);
        }

        /// <summary>
        /// Deletes remote files or a folder with its contents.
        /// </summary>
        /// <param name="handle"> Connection handle given to Open. </param>
        /// <param name="path"> Remote file, pattern or folder path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Delete(string handle, string path)
        {
            CommunicationInstance instance = GetInstance(handle);
            return instance != null && instance.Communication.Delete(path);
        }

        /// <summary>
        /// Renames a remote file or folder.
        /// </summary>
        /// <param name="handle"> Connection handle given to Open. </param>
        /// <param name="oldPath"> Remote path of the file or folder. </param>
        /// <param name="newName"> New name, without the path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Rename(string handle, string oldPath, string newName)
        {
            CommunicationInstance instance = GetInstance(handle);
            return instance != null && instance.Communication.Rename(oldPath, newName);
        }

        /// <summary>
        /// Reports the entries of a remote folder, one line each.
        /// </summary>
        /// <param name="handle"> Connection handle given to Open. </param>
        /// <param name="path"> Remote folder path. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Dir(string handle, string path)
        {
            CommunicationInstance instance = GetInstance(handle);
            FTPUtils.Utils.FileDetail[] details;
            if (instance == null || !instance.Communication.GetFileDetails(path, out details))
                return false;
            StringBuilder listing = new StringBuilder(string.Format("Contents of {0}:", path));
            foreach (FTPUtils.Utils.FileDetail detail in details)
            {
                listing.AppendLine();
                listing.Append(detail.IsDirectory
                    ? string.Format("{0,-12} {1:yyyy-MM-dd HH:mm} {2}", "<DIR>", detail.CreateTime, detail.Name)
                    : string.Format("{0,12} {1:yyyy-MM-dd HH:mm} {2}", detail.Size, detail.CreateTime, detail.Name));
            }
            ReportInfo(listing.ToString());
            return true;
        }

        #endregion

        #region Data points

        /// <summary>
        /// Reads a data point and reports its value.
        /// </summary>
        /// <param name="handle"> Connection handle given to Open. </param>
        /// <param name="dataPoint"> Data point, such as LD0/LLN0$Mod$stVal. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Read(string handle, string dataPoint)
        {
            CommunicationInstance instance = GetInstance(handle);
            string value;
            if (instance == null || !instance.Communication.Read(dataPoint, out value))
                return false;
            ReportInfo(string.Format("{0} = {1}", dataPoint, value));
            return true;
        }

        /// <summary>
        /// Writes a value to a data point.
        /// </summary>
        /// <param name="handle"> Connection handle given to Open. </param>
        /// <param name="dataPoint"> Data point, such as LD0/LLN0$Mod$stVal. </param>
        /// <param name="value"> Value to write. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool Write(string handle, string dataPoint, string value)
        {
            CommunicationInstance instance = GetInstance(handle);
            return instance != null && instance.Communication.Write(dataPoint, value);
        }

        #endregion

        #region Firmware update

        /// <summary>
        /// Puts every FILE of the update instructions to the IED. flash.txt is made first from the
        /// order number and plus codes, eeprom7.txt from the product info or taken from SetEeprom.
        /// </summary>
        /// <param name="handle"> Connection handle given to Open. </param>
        /// <returns> Returns true if successful, false if not. </returns>
        public bool FwUpdate(string handle)
        {
            try
            {
                CommunicationInstance instance = GetInstance(handle);
                if (instance == null)
                    return false;
                if (m_updateInstructions == null)
                    throw new Exception("Update instructions not set.");

                Update update = new Update(m_updateInstructions);
                if (update.Files == null || update.Files.Count == 0)
                    throw new Exception("Update instructions name no files.");
                string folder = Path.GetDirectoryName(Path.GetFullPath(m_updateInstructions));

                for (int i = 0; i < update.Files.Count; i++)
                {
                    UpdateFile file = update.Files[i];
                    string localPath = ResolvePath(file.LocalFilePath);
                    if (!Path.IsPathRooted(localPath))
                        localPath = Path.Combine(folder, localPath);
                    string remoteName = Path.GetFileName(file.RemoteFilePath).ToLowerInvariant();
                    // Generated content goes into a temporary file; the package's files stay as they are.
                    string generated = null;
                    try
                    {
                        if (remoteName == "flash.txt")
                        {
                            if (string.IsNullOrEmpty(m_ordNum))
                                throw new Exception("Order number not set for flash.txt.");
                            string log;
                            generated = localPath = Path.GetTempFileName();
                            FlashGenerator.SaveFlash(localPath, m_ordNum, m_plusCodes, out log);
                            ReportInfo(log);
                        }
                        else if (remoteName == "eeprom7.txt")
                        {
                            if (m_eeprom != null)
                                localPath = m_eeprom;
                            else if (m_prodInfo != null)
                            {
                                generated = localPath = Path.GetTempFileName();
                                EepromGenerator.SaveEeprom7(localPath, m_prodInfo);
                            }
                            else
                                throw new Exception("Neither product info nor EEPROM file set for eeprom7.txt.");
                            ReportInfo("EEPROM content for " + file.RemoteFilePath + ": " + File.ReadAllBytes(localPath).Length + " bytes.");
                        }

                        if (!instance.Communication.Put(localPath, file.RemoteFilePath))
                            throw new Exception(string.Format("Failed to put {0} to {1}.", localPath, file.RemoteFilePath));
                    }
                    finally
                    {
                        if (generated != null)
                            File.Delete(generated);
                    }
                    if (m_reportFwUpdateProgress && UpdateProgressEvent != null)
                        UpdateProgressEvent((i + 1) * 100 / update.Files.Count);
                }
                return true;
            }
            catch (Exception ex)
            {
                ReportError("Firmware update failed. " + ex.Message);
                return false;
            }
        }

        #endregion

        #region Private methods

        private bool SetExistingFile(ref string field, string path, string what)
        {
            string resolved = ResolvePath(path);
            if (!File.Exists(resolved))
            {
                ReportError(string.Format("{0} {1} not found.", what, resolved));
                return false;
            }
            field = resolved;
            return true;
        }

        private string ResolvePath(string path)
        {
            foreach (KeyValuePair<string, string> entry in m_bases)
            {
                if (path.StartsWith(entry.Key + "\\", StringComparison.OrdinalIgnoreCase) || path.StartsWith(entry.Key + "/", StringComparison.OrdinalIgnoreCase))
                    return Path.Combine(entry.Value, path.Substring(entry.Key.Length + 1).Replace('\\', Path.DirectorySeparatorChar));
            }
            return path;
        }

        private CommunicationInstance GetInstance(string handle)
        {
            CommunicationInstance instance;
            if (!m_instances.TryGetValue(handle, out instance))
                ReportError(string.Format("No open connection with handle {0}.", handle));
            return instance;
        }

        private void OnAcceptCertificate(CertificateValidationEventArgs args)
        {
            if (AcceptSSLCertificateEvent != null)
                AcceptSSLCertificateEvent(args);
            SSLCertificateValid = args.Valid;
        }

        private void OnReportEvent(string message)
        {
            if (ReportEventEvent != null)
                ReportEventEvent(message);
        }

        private void ReportInfo(string message)
        {
            Report(message, EventType.Info);
        }

        private void ReportError(string message)
        {
            Report(message, EventType.Error);
        }

        private void Report(string message, EventType type)
        {
            LoaderEvent loaderEvent = new LoaderEvent(message, type);
            EventStorage.AddEvent(loaderEvent);
            LogFileWriter.WriteLineToOutputFile(loaderEvent.ToString());
            OnReportEvent(loaderEvent.ToString());
        }

        #endregion
    }
}
