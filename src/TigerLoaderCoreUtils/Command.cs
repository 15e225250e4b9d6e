using System;
using System.Collections.Generic;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Command class.
    /// </summary>
    public class Command
    {
        #region Fields

        private SupportedCommand m_supportedCommand;
        private List<string> m_arguments = new List<string>();
        private bool m_selected = true;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new Command class instance.
        /// </summary>
        /// <param name="command">bat command represented as string</param>
        public Command(string command)
        {
            // The text before the first space is taken as the command name and looked up through
            // InfoManager; everything after it is parsed as arguments.
            ParseCommand(command, false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns current supported command.
        /// </summary>
        public SupportedCommand SupportedCmd
        {
            get { return m_supportedCommand; }
            set { m_supportedCommand = value; }
        }

        /// <summary>
        /// Returns full command line.
        /// </summary>
        public string FullCommandLine
        {
            get { return GetFullCommandLine(); }
        }

        /// <summary>
        /// Returns command name.
        /// </summary>
        public string CommandName
        {
            get { return m_supportedCommand.SupportedCommandName; }
        }

        /// <summary>
        /// Returns arguments as a list.
        /// </summary>
        public List<string> Arguments
        {
            get { return m_arguments; }
        }

        /// <summary>
        /// Returns arguments as a string or sets arguments.
        /// </summary>
        public string ArgumentsAsString
        {
            get { return GetArgumentsAsString(); }
            set { SetArguments(value); }
        }

        /// <summary>
        /// Returns if command selected.
        /// </summary>
        public bool Selected
        {
            get { return m_selected;  }
            set { m_selected = value; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Parses command.
        /// </summary>
        /// <param name="command">command</param>
        /// <param name="containsOnlyParameters">If true, command contains only parameters.</param>
        private void ParseCommand(string command, bool containsOnlyParameters)
        {
            try
            {
                string cmd = string.Empty;
                // In parameters-only mode the parser starts in argument state, so the whole string
                // is read as arguments and the current command is left as it is.
                bool isArgument = containsOnlyParameters;
                List<string> arguments = new List<string>();
                string argument = string.Empty;
                bool argumentContainsSpace = false;
                bool isFinalArgument = false;

                for (int i = 0; i < command.Length; i++)
                {
                    if (!isArgument)
                    {
                        // empty space -> command + arguments
                        if (command[i].Equals(' '))
                        {
                            // Only the first space switches to arguments. Later spaces are handled
                            // by the argument rules below. A leading space gives an empty command
                            // name.
                            isArgument = true;
                        }
                        else
                        {
                            cmd += command[i].ToString();
                        }
                    }
                    // "\" is part of argument (e.g. system name is Logical_Node_0/2)
                    else
                    {
                        // char <">
                        if (command[i].Equals('"'))
                        {
                            // is char "\"?
                            char previousChar = i > 0 ? command[i - 1] : ' ';

                            // Parsing default arguments
                            //   Note: Disk can be marked as e.g. -DISK:c:
                            char charBeforePrevious = i > 1 ? command[i - 2] : ' ';

                            // if is "\" then argument contains <"> like MMS domain name = "CN3340\LLN0
                            if (previousChar.Equals('\\') && !charBeforePrevious.Equals(':'))
                            {
                                // The backslash that was just appended is dropped and a literal
                                // quote is kept, so a\"b becomes a"b. When the character two back
                                // is ':' (as in "c:\"), the quote opens or closes the argument
                                // instead, and the backslash stays.
                                argument = argument.Substring(0, argument.Length - 1);
                                argument += command[i].ToString();
                            }
                            else
                            {
                                // argument candidate
                                if (argumentContainsSpace)
                                {
                                    // end of argument
                                    isFinalArgument = true;
                                    // A closing quote flushes the argument. The quote characters
                                    // themselves are never stored, so "a b" is stored as: a b.
                                    argumentContainsSpace = false;
                                }
                                else
                                {
                                    // start of argument candidate
                                    argumentContainsSpace = true;
                                }
                            }
                        }
                        // it is ok to add space to argument only when argument candidate is present (take effect after full parsing)
                        else if (command[i].Equals(' ') && !argumentContainsSpace)
                        {
                            // An unquoted space ends the argument. Repeated spaces produce empty
                            // arguments, which are dropped below.
                            isFinalArgument = true;
                        }
                        else
                        {
                            argument += command[i].ToString();

                            // final arg without space at the end
                            if (i + 1 == command.Length)
                            {
                                // The last character of the input flushes whatever is pending,
                                // even if a quote was opened and never closed.
                                isFinalArgument = true;
                            }
                        }

                        // is final argument found
                        if (isFinalArgument)
                        {
                            // Empty arguments, such as those from "" or from double spaces, are
                            // never added.
                            if (!argument.Equals(string.Empty))
                            {
                                arguments.Add(argument);
                            }

                            isFinalArgument = false;
                            argument = string.Empty;
                        }
                    }
                }

                if (!containsOnlyParameters)
                {
                    // update parsed command to the object
                    m_supportedCommand = InfoManager.GetSupportedCommand(cmd);
                }

                // The argument list is replaced, not appended to.
                m_arguments = arguments;
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to parse command line " +
                command + ". " + ex.Message));
            }
        }

        /// <summary>
        /// Returns full command line as a string.
        /// </summary>
        /// <returns>full command line</returns>
        private string GetFullCommandLine()
        {
            try
            {
                // Every argument is wrapped in quotes so that spaces inside it survive a reparse.
                // With no arguments the result is the command name followed by one space.
                string command = m_supportedCommand.SupportedCommandName + " ";

                for (int i = 0; i < m_arguments.Count; i++)
                {
                    if (i == m_arguments.Count - 1)
                    {
                        command += "\"" + m_arguments[i] + "\"";
                    }
                    else
                    {
                        command += "\"" + m_arguments[i] + "\" ";
                    }
                }

                return command;
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to get full command line. " +
                        ex.Message));
            }
        }

        /// <summary>
        /// Sets all arguments as a continuous string separated with spaces.
        /// </summary>
        /// <param name="argumentsAsString">arguments as string</param>
        private void SetArguments(string argumentsAsString)
        {
            try
            {
                ParseCommand(argumentsAsString, true);
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to set arguments. " + ex.Message));
            }
        }

        /// <summary>
        /// Returns arguments as a string. arg_1 arg_2 ...
        /// </summary>
        /// <returns>all arguments as a string</returns>
        private string GetArgumentsAsString()
        {
            try
            {
                string argument = string.Empty;

                for (int i = 0; i < m_arguments.Count; i++)
                {
                    if (i == m_arguments.Count - 1)
                    {
                        // Arguments are joined with single spaces and no quotes. An argument
                        // containing a space therefore comes back as two arguments if this string
                        // is assigned to ArgumentsAsString.
                        argument += m_arguments[i];
                    }
                    else
                    {
                        argument += m_arguments[i] + " ";
                    }
                }

                return argument;
            }
            catch (Exception ex)
            {
                throw (new Exception("Failed to get arguments. " + ex.Message));
            }
        }

        #endregion
    }
}
