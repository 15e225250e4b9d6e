/*
 * Defines the public surface of the loader core. Callers configure a run through Set methods that
 * each return bool, then run either one command string or a script file. During a run, five events
 * carry status text, progress values, reported events and SSL certificate checks. The report,
 * script status and last event can then be read back as strings.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using TigerLoaderCore.Communication;

namespace TigerLoaderCore.PublicCore
{
    public delegate void ReportStatusMessageDelegate(string message);
    public delegate void UpdateStatusMessageDelegate(string message);
    public delegate void ReportEventDelegate(string message);
    public delegate void UpdateProgressDelegate(Int32 progress);    
    public delegate void AcceptSSLCertificateDelegate(CertificateValidationEventArguments args);

    public interface ILoaderCore
    {        
        event ReportStatusMessageDelegate ReportStatusMessageEvent;
        event UpdateStatusMessageDelegate UpdateStatusMessageEvent;
        event UpdateProgressDelegate UpdateProgressEvent;
        event ReportEventDelegate ReportEventEvent;        
        event AcceptSSLCertificateDelegate AcceptSSLCertificateEvent;
        bool ExecuteCommand(string command);
        bool ExecuteScript(string filePath);
        bool AbortScriptExecution { get; set; }
        bool SetProdInfo(string prodinfo);
        bool SetUpdateInstructions(string updateInstructions);
        bool SetIP(string ip);
        bool SetEeprom(string eeprom);
        bool SetPlusCode(string plusCode);
        bool SetOrdNum(string ordNum);
        /// <summary>
        /// SetSilent, SetReportFwUpdateProgress and SetDebug take no argument, unlike the other
        /// setters, which each take one string.
        /// </summary>
        bool SetSilent();
        bool SetLogfile(string logfile);
        bool SetOutputFile(string outputFile);
        bool SetReportFwUpdateProgress();
        bool SetDebug();
        void ClearReport();
        string GetReport();
        string GetScriptExecutionStatus();
        string GetLastEvent();
        List<string> GetSupportedCommands();
        /// <summary>
        /// This is a nullable bool, so it can hold no value as well as true or false.
        /// </summary>
        bool? SSLCertificateValid { get; }
    }
}
