/*
 * Wraps a single Core instance and exposes its public instance methods as script commands, found
 * by name through reflection and invoked with string arguments. ExecuteScript resolves a parsed
 * script, either by parsing the file into a ScriptParser and CommandManager or by using ones
 * injected through the setters, then RunScript validates every command before executing any. Each
 * step reports through ReportEvent, which stores a LoaderEvent, appends it to the output file and
 * raises ReportEventEvent, while ReportStatus and UpdateStatus send a pending message and then its
 * OK or FAILED ending to the host. Core's progress, event and SSL certificate callbacks are
 * forwarded to this object's own events.
 */
using System;
using System.IO;
using System.Collections.Generic;
using TigerLoaderCore.MainCore;
using TigerLoaderCore.EventCore;
using TigerLoaderCoreUtils;
using System.Reflection;

namespace TigerLoaderCore.PublicCore
{
	public class CoreFacade : ILoaderCore
	{
		/// <summary>
		/// Public instance methods declared directly on Core's runtime type, captured once in the
		/// constructor; command lookup, validation and the supported-command list all search this
		/// same array.
		/// </summary>
		private MethodInfo[] m_methods;
		private Core m_core;
		/// <summary>
		/// The parsed script and the path it came from; a null path means the parser was injected
		/// through the ScriptParser setter rather than parsed here.
		/// </summary>
		private ScriptParser m_SP;
		private CommandManager m_commandManager;
		private string m_scriptFilePath;
		/// <summary>
		/// Progress prefix such as "3/10" set by RunScript and read by ExecuteCommand and
		/// GetScriptExecutionStatus; it stays empty until a script has run.
		/// </summary>
		private string m_executionStatus = string.Empty;
        private const string m_okResultText = "OK";
        private const string m_failedResultText = "FAILED";
        /// <summary>
        /// Only shortens the per-command message in ExecuteCommand; nothing here clears it once
        /// SetSilent has set it.
        /// </summary>
        private bool m_silentMode = false;
        /// <summary>
        /// Hosts subscribe to these; every raise below first checks for null, so an unsubscribed
        /// event is skipped silently.
        /// </summary>
        public event ReportStatusMessageDelegate ReportStatusMessageEvent;
        public event UpdateStatusMessageDelegate UpdateStatusMessageEvent;
        public event UpdateProgressDelegate UpdateProgressEvent;
        public event ReportEventDelegate ReportEventEvent;
        public event AcceptSSLCertificateDelegate AcceptSSLCertificateEvent;

        public CoreFacade()
        {
            // The output file is cleared before anything else, because InitializeSupportedCommands
            // below already writes report lines to it through ReportInfo.
            LogFileWriter.DeleteOutputFile();
            m_core = new Core();
            m_core.UpdateProgressEvent += new Core.UpdateProgressEventHandler(m_core_UpdateProgressEvent);
            m_core.ReportEventEvent += new Core.ReportEventEventHandler(m_core_ReportEventEvent);
            m_core.AcceptSSLCertificateEvent += new Core.AcceptSSLCertificateEventHandler(m_core_AcceptSSLCertificateEvent);

            // DeclaredOnly leaves out inherited members such as ToString or GetType, so only
            // Core's own methods can be called as commands.
            m_methods = m_core.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

            // Runs inside the constructor, before a host can subscribe, so its status messages
            // reach only the event store and output file.
            InitializeSupportedCommands();
        }

        public ScriptParser ScriptParser
        {
            // Clearing the path makes ExecuteScript accept this parser for any script path instead
            // of re-parsing; the matching CommandManager must also be set, or ExecuteScript
            // throws.
            set { m_SP = value; m_scriptFilePath = null; }
        }
        public CommandManager CommandManager
        {
            set { m_commandManager = value; }
        }
        /// <summary>
        /// Polled by RunScript before each command; nothing in this class resets it, so a host must
        /// clear it before running another script.
        /// </summary>
        public bool AbortScriptExecution 
        { 
            get; set; 
        }
        public bool? SSLCertificateValid
        {
            get
            {
                // m_core is assigned in the constructor, so the null result applies only if that
                // assignment did not happen.
                if (m_core != null)
                    return m_core.SSLCertificateValid;
                return null;
            }
        }

        private void InitializeSupportedCommands()
        {
            try
            {
                // The names come from m_methods, so InfoManager receives exactly the names that
                // ExecuteCommand can dispatch to.
                List<string> supportedCommands = GetSupportedCommands();
                foreach (string supportedCommand in supportedCommands)
                    InfoManager.AddSupportedCommand(supportedCommand);
            }
            catch (Exception e)
            {
                // Only the inner message survives the rewrap, and since this runs in the
                // constructor the exception makes construction fail.
                throw new Exception("Failed to initialize supported commands. " + e.Message);
            }
        }

        /// <summary>
        /// ReportStatus starts a status line, such as "Set IP: x ... ", and UpdateStatus later
        /// sends its "OK" or "FAILED" ending; hosts are expected to join the two.
        /// </summary>
        private void ReportStatus(string message)
        {
            try
            {
                if (ReportStatusMessageEvent != null)
                    ReportStatusMessageEvent(message);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to report status. " +e.Message);
            }
        }
        private void UpdateStatus(string message)
        {
            try
            {
                if (UpdateStatusMessageEvent != null)
                    UpdateStatusMessageEvent(message);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to update status. " + e.Message);
            }
        }
        private void UpdateProgress(int progress)
        {
            try
            {
                if (UpdateProgressEvent != null)
                    UpdateProgressEvent(progress);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to update status. " + e.Message);
            }
        }
        /// <summary>
        /// Each event goes to three places in this order: the in-memory EventStorage used by
        /// GetReport and GetLastEvent, the output file, then the ReportEventEvent subscribers.
        /// </summary>
        private void ReportEvent(string message, EventType type)
        {
            LoaderEvent le = new LoaderEvent(message, type);
            EventStorage.AddEvent(le);

            LogFileWriter.WriteLineToOutputFile(le.ToString());

            if (ReportEventEvent != null)
                ReportEventEvent(le.ToString());
        }
        private void ReportInfo(string message)
        {
            ReportEvent(message, EventType.Info);
        }
        private void ReportWarning(string message)
        {
            ReportEvent(message, EventType.Warning);
        }
        private void ReportError(string message)
        {
            ReportEvent(message, EventType.Error);
        }

        /// <summary>
        /// Checks only that the command names a Core method and that the argument count fits
        /// between the required and total parameter counts; argument values are not inspected here.
        /// </summary>
        private bool ValidateCommand(Command command)
        {
            ReportInfo(string.Format("Validating command {0} ...", command.CommandName));
            foreach (MethodInfo methodInfo in m_methods)
            {
                // Names compare case-insensitively, and the first matching method decides the
                // outcome, so with overloads the other signatures are never considered.
                if (methodInfo.Name.ToLower() == command.CommandName.ToLower())
                {
                    int parameterCount = methodInfo.GetParameters().Length;
                    int optionalParameterCount = 0;
                    foreach(ParameterInfo parameterInfo in methodInfo.GetParameters())
                    {
                        if (parameterInfo.IsOptional)
                            optionalParameterCount++;
                    }

                    // Worked case: a method with 3 parameters, 1 of them optional, accepts 2 or 3
                    // arguments; 1 or 4 arguments fail and the error shows the total of 3.
                    if (command.Arguments.Count < parameterCount - optionalParameterCount
                        || command.Arguments.Count > parameterCount)
                    {
                        ReportError(string.Format("Command {0} argument count mismatch. Should contain {1} attributes but contained {2}.", 
                            command.CommandName, 
                            methodInfo.GetParameters().Length, 
                            command.Arguments.Count)
                            );
                        return false;
                    }

                    ReportInfo(string.Format("Command {0} is valid.",
                        command.CommandName)
                        );
                    return true;
                }
            }
            ReportError(string.Format("Command {0} not found.", command.CommandName));
            return false;
        }

        /// <summary>
        /// Runs one already-parsed command against Core and returns its bool result; a missing
        /// method, an exception or a non-bool return all give false.
        /// </summary>
        private bool ExecuteCommand(Command command)
        {
            #region Init
            bool result = false;
            bool commandFound = false;
            string st = m_executionStatus;
            if (!m_silentMode)
                st += " " + command.FullCommandLine;
            st += " ... ";

            ReportInfo(st);
            ReportStatus(st);

            string resultText = String.Empty;
            #endregion

            #region Command Execution

            try
            {
                foreach (MethodInfo methodInfo in m_methods)
                {
                    if (methodInfo.Name.ToLower() == command.CommandName.ToLower())
                    {
                        commandFound = true;

                        // Arguments are passed as strings, in script order, to the matching
                        // positional parameters.
                        List<object> parameters = new List<object>();
                        foreach (string parameter in command.Arguments)
                            parameters.Add(parameter);

                        // Worked case: a 3-parameter method called with 1 argument gives 2, so two
                        // Type.Missing values are appended for the trailing optional parameters.
                        int extraParamCount = methodInfo.GetParameters().Length - command.Arguments.Count;

                        if (extraParamCount > 0)
                        {
                            List<ParameterInfo> optionalParameters = new List<ParameterInfo>();
                            foreach(ParameterInfo parameterInfo in methodInfo.GetParameters())
                            {
                                if(parameterInfo.IsOptional)
                                    optionalParameters.Add(parameterInfo);
                            }

                            // This only checks that some optional parameter exists; whether the
                            // padded ones are all optional relies on ValidateCommand having run
                            // first.
                            if (optionalParameters.Count == 0)
                                throw new TargetParameterCountException(string.Format("Invalid parameter count for {0}.", methodInfo.Name));

                            for (int i = 0; i < extraParamCount; i++)
                                parameters.Add(Type.Missing);
                        }                      

                        // OptionalParamBinding lets InvokeMember fill each Type.Missing with the
                        // parameter's declared default value.
                        object invokeresult = m_core.GetType().InvokeMember
                        (
                            methodInfo.Name,
                            BindingFlags.InvokeMethod | BindingFlags.OptionalParamBinding,
                            null,
                            m_core,
                            parameters.ToArray()
                        );

                        // Only a bool return stops the search; with any other return result stays
                        // false and the loop moves on to later methods of the same name.
                        if (invokeresult is bool)
                        {
                            if ((bool)invokeresult)
                            {
                                resultText = m_okResultText;
                                UpdateStatus(resultText);
                            }
                            else
                            {
                                resultText = m_failedResultText;
                                UpdateStatus(resultText);
                            }

                            result = (bool)invokeresult;
                            break;
                        }
                    }
                }
                // A matching name sets commandFound even when no bool is returned, so this
                // exception fires only when no method name matched.
                if (!commandFound)
                    throw new Exception(string.Format("Command {0} not found.", command.CommandName));
            }
            catch (Exception e)
            {
                // Exceptions from the invoked method arrive here, so the logged reason is whatever
                // the exception's message holds.
                ReportError(string.Format("Command {0} execution failed. {1}", command.CommandName, e.Message));
                result = false;
            }
            #endregion

            // resultText stays empty on failure paths that skip the bool branch, so the closing
            // line then has no OK or FAILED ending.
            ReportInfo(st + resultText);

            return result;
        }

        /// <summary>
        /// Replaces the parser, command manager and both rule managers with the contents of
        /// filePath; returns false and logs the reason on any failure.
        /// </summary>
        private bool ParseScriptFile(string filePath)
        {
            try
            {

                m_SP = new ScriptParser();
                m_SP.ParseScriptFile(filePath);
                // The path is recorded as soon as parsing succeeds, so ExecuteScript treats this
                // file as current even if a later step below fails.
                m_scriptFilePath = filePath;
                // Both rule managers are cleared before they are refilled, so rules from an
                // earlier script do not carry over when the new one lacks a section.
                PlusCodeRuleManager.Reset();
                ProductConfigurationRuleManager.Reset();

                ReportInfo(string.Format("Script file {0} parsed successfully.", 
                    filePath)
                    );

                #region Command parsing
                if (m_SP.CommandsExist)
                {
                    m_commandManager = new CommandManager(m_SP.Commands);

                    ReportInfo(string.Format("{0} commands found from {1}.",
                        m_commandManager.Commands.Count.ToString(),
                        filePath)
                        );
                }
                else
                {
                    // A script without commands is an error, while missing plus code or product
                    // configuration rules below are only logged as info.
                    throw new Exception("There's no commands in the script.");
                }
                #endregion
                #region Plus code rule parsing

                if (m_SP.PlusCodeRulesExist)
                {
                    PlusCodeRuleManager.ParsePlusCodeRules(m_SP.PlusCodeRules);
                    ReportInfo(string.Format("{0} plus code rules found from {1}",
                        PlusCodeRuleManager.PlusCodeRules.Count.ToString(),
                        filePath)
                        );
                }
                else
                {
                    ReportInfo("Plus code rules not found.");
                }
                #endregion
                #region Product Configuration Rules

                if (m_SP.ProductConfigurationRulesExist)
                {
                    ProductConfigurationRuleManager.ParseProductConfigurationRules(m_SP.ProductConfigurationRules);
                    ReportInfo(string.Format("{0} product configuration rules found from {1}",
                        ProductConfigurationRuleManager.ProductConfigurationRules.Count.ToString(),
                        filePath)
                        );
                }
                else
                {
                    ReportInfo("Product configuration rules not found.");
                }
                #endregion

                return true;
            }
            catch (Exception e)
            {
                // Dropping the parser makes the next ExecuteScript call parse again instead of
                // reusing a half-built state.
                m_SP = null;
                ReportError(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Validating the whole script before running it means no command touches Core unless every
        /// command passes; the first execution failure stops the run.
        /// </summary>
        private bool RunScript()
        {

            try
            {
                #region Validation
                foreach (Command command in m_commandManager.Commands)
                {
                    if (!ValidateCommand(command))
                        throw new Exception("Failed to validate command.");
                }
                ReportInfo("All script commands are valid.");
                #endregion

                int i = 0;

                foreach (Command command in m_commandManager.Commands)
                {

                    // The abort flag is read between commands only, so a command already running
                    // finishes first; the connections are then closed without an error report.
                    if (AbortScriptExecution)
                    {
                        m_core.CloseAll();
                        return false;
                    }

                    // Worked case: the third of ten commands sets "3/10"; the pre-increment makes
                    // the count start at 1.
                    m_executionStatus = (++i).ToString()+"/"+m_commandManager.Commands.Count.ToString();

                    if(!ExecuteCommand(command))
                        throw new Exception("Command execution failed.");
                }

                // Connections are closed on success too, so each script run starts and ends
                // without open communications.
                m_core.CloseAll();

                return true;
            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to run script file. {0}", e.Message));
                try
                {
                    #region Close Communications
                    // Closing is tried on every failure, and a close failure is logged separately
                    // so the first error message is not lost.
                    if (!m_core.CloseAll())
                        throw new Exception("Failed to close all communications after error situation.");
                    #endregion
                }
                catch (Exception ex)
                {
                    ReportError(ex.Message);
                }

                return false;
            }

        }

        /// <summary>
        /// Returns the names of every method in m_methods, in reflection order and with original
        /// casing; overloads appear once per signature.
        /// </summary>
        public List<string> GetSupportedCommands()
        {
            string statusString = "Retrieving supported script commands ... ";
            ReportStatus(statusString);
            string resultText = string.Empty;
            List<string> supportedCommands = new List<string>();
            try
            {
                foreach (MethodInfo methodInfo in m_methods)
                    supportedCommands.Add(methodInfo.Name);
                resultText = m_okResultText;
                UpdateStatus(resultText);
            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to get supported commands. {0}", e.Message));
                resultText = m_failedResultText;
                UpdateStatus(resultText);
            }

            ReportInfo(statusString + resultText);
            return supportedCommands;
        }

        /// <summary>
        /// Runs one command line on its own, outside a script, with validation first; the status
        /// prefix is whatever m_executionStatus holds from the last script.
        /// </summary>
        public bool ExecuteCommand(string command)
        {
            bool result = false;
            try
            {
                Command c = new Command(command);

                if (!ValidateCommand(c))
                    throw new Exception("Failed to validate command.");

                if (!ExecuteCommand(c))
                    throw new Exception("Failed to execute command.");

                result = true;
            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to execute command. {0}", e.Message));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Same validation as the script path, but wrapped in the host-facing status line so the
        /// host sees OK or FAILED.
        /// </summary>
        public bool ValidateCommand(string command)
        {
            bool result = false;
            string statusString = "Validating command " + command + " ... ";
            ReportStatus(statusString);

            string resultText = string.Empty;
            try
            {
                Command c = new Command(command);

                if (!ValidateCommand(c))
                    throw new Exception(string.Format("Failed to validate command {0}.", c.CommandName));

                resultText = m_okResultText;
                UpdateStatus(resultText);
                result = true;
            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to validate command. {0}", e.Message));
                resultText = m_failedResultText;
                UpdateStatus(resultText);
                result = false;
            }
            ReportInfo(statusString + resultText);

            return result;
        }

        /// <summary>
        /// Parses the script if needed, runs it, then writes the log file when LogFileWriter
        /// requires one; the run result and the log write must both succeed for true.
        /// </summary>
        public bool ExecuteScript(string scriptFilePath)
        {
            bool result = false;
            try
            {
                string st = "\nExecuting script...\n";

                ReportStatus(st);

                FileInfo fi = new FileInfo(scriptFilePath);
                // This call happens before any parsing, using the directory of the script file;
                // FileInfo does not require the file to exist.
                m_core.Base("sw", fi.DirectoryName);

                // Parsing happens when no parser is held or when a different file was parsed
                // earlier; an injected parser (null path) is always reused.
                if (m_SP == null || (m_scriptFilePath != null && m_scriptFilePath != scriptFilePath))
                {
                    if (!ParseScriptFile(scriptFilePath))
                        throw new Exception("Failed to parse script file.");
                }
                else if (m_commandManager == null)
                    throw new Exception("Command manager not initialized.");

                result = RunScript();
                // After an abort no log file is written and false is returned, even though
                // RunScript has already closed the connections.
                if (AbortScriptExecution)
                    return false;

            
                if(LogFileWriter.LogFileRequired)
                {
                    bool logFileWritten = false;
                    string statusString = "\nWriting log file ... ";
                    ReportStatus(statusString);
                    string resultText = string.Empty;
                    OverallResult overallResult;
                    // The log file records the overall outcome of RunScript, so a failed run still
                    // produces a log, marked FAILED.
                    if (result)
                        overallResult = OverallResult.SUCCESS;
                    else
                        overallResult=OverallResult.FAILED;
                    if (!LogFileWriter.WriteLogFile(overallResult))
                    {
                        resultText = m_failedResultText;
                        UpdateStatus(resultText);
                        logFileWritten = false;
                    }
                    else
                    {
                        resultText = m_okResultText;
                        UpdateStatus(resultText);
                        logFileWritten = true;
                    }
                    ReportInfo(statusString + resultText);
                    // A failed log write turns a successful run into false.
                    if (!logFileWritten)
                        return false;
                }
            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to execute script. {0}", e.Message));
                result = false;
            }

            return result;
        }

        public string GetScriptExecutionStatus()
        {
            return m_executionStatus;
        }

        public string GetLastEvent()
        {
            // An empty store yields an empty string rather than an exception from indexing.
            if (EventStorage.Events.Count == 0)
                return string.Empty;
            LoaderEvent loaderEvent = EventStorage.Events[EventStorage.Events.Count - 1];
            // Formats the newest event as timestamp, type, colon and message, with a trailing
            // newline.
            return (loaderEvent.Timestamp + " " + loaderEvent.Type + ": " + loaderEvent.Message + Environment.NewLine);
        }

        public void ClearReport()
        {
            // Clears only the in-memory events; lines already written to the output file stay.
            EventStorage.ClearEvents();
        }

        public string GetReport()
        {
            return EventStorage.CompleteReport;
        }

        /// <summary>
        /// Each setter below follows one pattern: a status line, the Core call, then OK or FAILED
        /// sent to the host and logged; exceptions are caught and turned into false.
        /// </summary>
        public bool SetProdInfo(string prodinfo)
        {
            bool result = false;
            string statusString = "Set product info: " + prodinfo + " ... ";
            ReportStatus(statusString);

            string resultText = string.Empty;
            try
            {
                // The else branch throws into the catch below, so a missing Core is reported as a
                // setter failure rather than escaping.
                if (m_core != null)
                    result=m_core.SetProdInfo(prodinfo);
                else
                    throw new Exception("Core instance not created.");
                if (result)
                {
                    resultText = m_okResultText;
                    UpdateStatus(resultText);
                }
                else
                {
                    resultText = m_failedResultText;
                    UpdateStatus(resultText);
                }
            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to set product info. {0}", e.Message));
                resultText = m_failedResultText;
                UpdateStatus(resultText);
                result = false;
            }
            ReportInfo(statusString + resultText);

            return result;
        }

        /// <summary>
        /// Same pattern as SetProdInfo; the instructions string goes to Core unchanged, and Core's
        /// bool decides OK or FAILED.
        /// </summary>
        public bool SetUpdateInstructions(string updateInstructions)
        {
            bool result = false;
            string statusString = "Set update instructions: " + updateInstructions + " ... ";
            ReportStatus(statusString);

            string resultText = string.Empty;
            try
            {
                if (m_core != null)
                    result = m_core.SetUpdateInstructions(updateInstructions);
                else
                    throw new Exception("Core instance not created.");
                if (result)
                {
                    resultText = m_okResultText;
                    UpdateStatus(resultText);
                }
                else
                {
                    resultText = m_failedResultText;
                    UpdateStatus(resultText);
                }
            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to set update instructions. {0}", e.Message));
                resultText = m_failedResultText;
                UpdateStatus(resultText);
                result = false;
            }
            ReportInfo(statusString + resultText);

            return result;
        }

        /// <summary>
        /// Same pattern; the IP text is passed to Core without any format check here.
        /// </summary>
        public bool SetIP(string ip)
        {
            bool result = false;
            string statusString = "Set IP: " + ip + " ... ";
            ReportStatus(statusString);

            string resultText = string.Empty;
            try
            {
                if (m_core != null)
                    result = m_core.SetIP(ip);

                else
                    throw new Exception("Core instance not created.");
                if (result)
                {
                    resultText = m_okResultText;
                    UpdateStatus(resultText);
                }
                else
                {
                    resultText = m_failedResultText;
                    UpdateStatus(resultText);
                }

            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to set IP. {0}", e.Message));
                resultText = m_failedResultText;
                UpdateStatus(resultText);
                result = false;
            }
            ReportInfo(statusString + resultText);

            return result;
        }

        /// <summary>
        /// Same pattern; the eeprom string goes to Core unchanged.
        /// </summary>
        public bool SetEeprom(string eeprom)
        {
            bool result = false;
            string statusString = "Set eeprom: " + eeprom + " ... ";
            ReportStatus(statusString);

            string resultText = string.Empty;
            try
            {
                if (m_core != null)
                    result = m_core.SetEeprom(eeprom);

                else
                    throw new Exception("Core instance not created.");
                if (result)
                {
                    resultText = m_okResultText;
                    UpdateStatus(resultText);
                }
                else
                {
                    resultText = m_failedResultText;
                    UpdateStatus(resultText);
                }

            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to set eeprom. {0}", e.Message));
                resultText = m_failedResultText;
                UpdateStatus(resultText);
                result = false;
            }
            ReportInfo(statusString + resultText);

            return result;
        }

        /// <summary>
        /// Same pattern; the plus code string is passed to Core unchanged.
        /// </summary>
        public bool SetPlusCode(string plusCode)
        {
            bool result = false;
            string statusString = "Set plus code: " + plusCode + " ... ";
            ReportStatus(statusString);

            string resultText = string.Empty;
            try
            {
                if (m_core != null)
                    result = m_core.SetPlusCode(plusCode);

                else
                    throw new Exception("Core instance not created.");
                if (result)
                {
                    resultText = m_okResultText;
                    UpdateStatus(resultText);
                }
                else
                {
                    resultText = m_failedResultText;
                    UpdateStatus(resultText);
                }

            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to set plus code. {0}", e.Message));
                resultText = m_failedResultText;
                UpdateStatus(resultText);
                result = false;
            }
            ReportInfo(statusString + resultText);

            return result;
        }

        /// <summary>
        /// Same pattern; the order number string is passed to Core unchanged.
        /// </summary>
        public bool SetOrdNum(string ordNum)
        {
            bool result = false;
            string statusString = "Set order number: " + ordNum + " ... ";
            ReportStatus(statusString);

            string resultText = string.Empty;
            try
            {
                if (m_core != null)
                    result = m_core.SetOrdNum(ordNum);

                else
                    throw new Exception("Core instance not created.");
                if (result)
                {
                    resultText = m_okResultText;
                    UpdateStatus(resultText);
                }
                else
                {
                    resultText = m_failedResultText;
                    UpdateStatus(resultText);
                }

            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to set order number. {0}", e.Message));
                resultText = m_failedResultText;
                UpdateStatus(resultText);
                result = false;
            }
            ReportInfo(statusString + resultText);

            return result;
        }
        /// <summary>
        /// Only sets the local flag and does not call Core; it always returns true.
        /// </summary>
        public bool SetSilent()
        {
            try
            {
                m_silentMode = true;
                ReportInfo("Silent mode enabled.");
                return true;
            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to set silent mode. {0}", e.Message));
                return false;
            }
        }
        /// <summary>
        /// Same pattern; the logfile path goes to Core, which decides whether it is accepted.
        /// </summary>
        public bool SetLogfile(string logfile)
        {
            bool result = false;
            string statusString = "Set logfile: " + logfile + " ... ";
            ReportStatus(statusString);

            string resultText = string.Empty;
            try
            {
                if (m_core != null)
                    result = m_core.SetLogfile(logfile);

                else
                    throw new Exception("Core instance not created.");
                if (result)
                {
                    resultText = m_okResultText;
                    UpdateStatus(resultText);
                }
                else
                {
                    resultText = m_failedResultText;
                    UpdateStatus(resultText);
                }

            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to set logfile. {0}", e.Message));
                resultText = m_failedResultText;
                UpdateStatus(resultText);
                result = false;
            }
            ReportInfo(statusString + resultText);

            return result;
        }

        /// <summary>
        /// Same pattern; the output file path goes to Core unchanged.
        /// </summary>
        public bool SetOutputFile(string outputFile)
        {
            bool result = false;
            string statusString = "Set output file: " + outputFile + " ... ";
            ReportStatus(statusString);

            string resultText = string.Empty;
            try
            {
                if (m_core != null)
                    result = m_core.SetOutputFile(outputFile);

                else
                    throw new Exception("Core instance not created.");
                if (result)
                {
                    resultText = m_okResultText;
                    UpdateStatus(resultText);
                }
                else
                {
                    resultText = m_failedResultText;
                    UpdateStatus(resultText);
                }

            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to set output file. {0}", e.Message));
                resultText = m_failedResultText;
                UpdateStatus(resultText);
                result = false;
            }
            ReportInfo(statusString + resultText);

            return result;
        }

        /// <summary>
        /// Same pattern with no argument; only Core's bool result decides OK or FAILED.
        /// </summary>
        public bool SetReportFwUpdateProgress()
        {
            bool result = false;
            string statusString = "Set report fw update progress ... ";
            ReportStatus(statusString);

            string resultText = string.Empty;
            try
            {
                if (m_core != null)
                    result = m_core.SetReportFwUpdateProgress();

                else
                    throw new Exception("Core instance not created.");
                if (result)
                {
                    resultText = m_okResultText;
                    UpdateStatus(resultText);
                }
                else
                {
                    resultText = m_failedResultText;
                    UpdateStatus(resultText);
                }

            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to set report fw update progress. {0}", e.Message));
                resultText = m_failedResultText;
                UpdateStatus(resultText);
                result = false;
            }
            ReportInfo(statusString + resultText);

            return result;
        }

        /// <summary>
        /// Same pattern with no argument; the result comes from Core.
        /// </summary>
        public bool SetDebug()
        {
            bool result = false;
            string statusString = "Set debug ... ";
            ReportStatus(statusString);

            string resultText = string.Empty;
            try
            {
                if (m_core != null)
                    result = m_core.SetDebug();

                else
                    throw new Exception("Core instance not created.");
                if (result)
                {
                    resultText = m_okResultText;
                    UpdateStatus(resultText);
                }
                else
                {
                    resultText = m_failedResultText;
                    UpdateStatus(resultText);
                }

            }
            catch (Exception e)
            {
                ReportError(string.Format("Failed to set debug. {0}", e.Message));
                resultText = m_failedResultText;
                UpdateStatus(resultText);
                result = false;
            }
            ReportInfo(statusString + resultText);

            return result;
        }

        public void SetSslProtocol(System.Security.Authentication.SslProtocols ssl)
        {
            // The setting is assigned through a type name, so it is shared by the whole process
            // rather than held by this facade instance.
            DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Settings.FTPSettings.EnabledProtocol = ssl;
        }

        // Core progress event
        private void m_core_UpdateProgressEvent(int progress)
        {
            // Progress values from Core are passed on unchanged.
            UpdateProgress(progress);
        }

        // Core event
        private void m_core_ReportEventEvent(string message)
        {
            // Core's own messages go straight to subscribers and are not added to EventStorage or
            // the output file, so GetReport does not contain them.
            if (ReportEventEvent != null)
                ReportEventEvent(message);
        }

        private void m_core_AcceptSSLCertificateEvent(DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.EventArgs.CertificateValidationEventArgs args)
        {
            if(AcceptSSLCertificateEvent != null)
            { 
                // Core's certificate arguments are wrapped in this library's own argument type, so
                // hosts do not depend on the communication layer's types.
                Communication.CertificateValidationEventArguments arguments = new TigerLoaderCore.Communication.CertificateValidationEventArguments(args.Certificate);
                AcceptSSLCertificateEvent(arguments);
                // The host's decision is copied back into Core's arguments, and the subscriber
                // call runs synchronously, so Core sees the decision as soon as the event returns.
                args.Valid = arguments.Valid;
                return;
            }
            // With no host subscribed every certificate is rejected.
            args.Valid = false;
        }

    }
}
