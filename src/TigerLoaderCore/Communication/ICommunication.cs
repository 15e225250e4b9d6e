/*
 * Declares two delegates, one for report text and one for status updates, and two internal
 * contracts for a device connection. ICommunication covers opening with an untyped settings
 * object, checking the link, copying files both ways, remote file operations, and reading or
 * writing named data points. ICommunicationSettings carries an IP and a timeout, both as strings.
 */
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Foundation;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs;
using FTPUtils.Utils;

namespace TigerLoaderCore.Communication
{
    public delegate void ReportEventEventHandler(string message);
    public delegate void StatusEventHandler(StatusEventArgs e);
    
    interface ICommunication
    {
        string Handle { get; }
        /// <summary>
        /// Write-only, so callers can switch connection logging on or off but cannot read the
        /// current setting back.
        /// </summary>
        bool AddConnectionLog { set; }
        event ReportEventEventHandler ReportEventEvent;
        bool CheckConnection();
        bool Open(object settings);
        bool SetSettings(object settings);
        object GetSettings();
        bool Close();
        bool Put(string sourcePath, string destinationPath);
        bool Get(string sourcePath, string destinationPath);
        bool MkDir(string folderPath);
        bool Exist(string filePath);
        bool Delete(string filePath);
        bool Rename(string oldFileName, string newFileName);
        /// <summary>
        /// The listing and the read value come back through out parameters, apart from the bool
        /// each call returns.
        /// </summary>
        bool GetFileDetails(string path, out FileDetail[] fileDetails);
        bool Read(string dataPoint, out string variableValue);
        bool Write(string dataPoint, string data);
    }

    interface ICommunicationSettings
    {
        string IP { get; set; }
        /// <summary>
        /// Timeout is a string, so this contract does not check that it holds a number.
        /// </summary>
        string Timeout { get; set; }
    }
}
