/*
 * Loads a sectioned script file into three lists of lines and an optional priority, which callers
 * read through the properties after ParseScriptFile returns. Each call first clears the earlier
 * results, then walks the trimmed lines. A bracketed line sets the current section, and every
 * other non-blank line goes to that section's list or, under Priority, replaces the number. Any
 * error is rethrown as one Exception naming the file, and this includes a line before the first
 * header or under an unknown header.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Reads a script file: a line [Name] opens a section, blank lines are skipped. [Priority]
    /// holds one whole number, [Commands] one command a line, [PlusCodeRules] lines
    /// CODE="value;value" and [ProductConfigurationRules] lines MASK="dp;dp"="description".
    /// </summary>
    public class ScriptParser
    {
        /// <summary>
        /// The properties hand out these same list objects, so a caller's changes show up here and
        /// are wiped by the next parse.
        /// </summary>
        private List<string> m_commands = new List<string>();
        private List<string> m_plusCodeRules = new List<string>();
        private List<string> m_productConfigurationRules = new List<string>();

        public void ParseScriptFile(string filePath)
        {
            try
            {
                m_commands.Clear();
                m_plusCodeRules.Clear();
                m_productConfigurationRules.Clear();
                // Reset to null so that a file with no [Priority] section gives null, not the
                // previous file's value.
                Priority = null;
                string section = null;

                foreach (string rawLine in File.ReadAllLines(filePath))
                {
                    string line = rawLine.Trim();
                    if (line.Length == 0)
                        continue;

                    // The check runs on the trimmed line and is case sensitive: after "[commands]"
                    // the section is "commands", and its lines then fall to the default case and
                    // throw.
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        section = line.Substring(1, line.Length - 2);
                        continue;
                    }

                    switch (section)
                    {
                        case "Priority":
                            // Several lines under [Priority] each overwrite the value, so the last
                            // one wins; a line that is not a whole number makes int.Parse throw,
                            // and the catch below wraps that.
                            Priority = int.Parse(line);
                            break;
                        case "Commands":
                            m_commands.Add(line);
                            break;
                        case "PlusCodeRules":
                            m_plusCodeRules.Add(line);
                            break;
                        case "ProductConfigurationRules":
                            m_productConfigurationRules.Add(line);
                            break;
                        default:
                            // Also reached before any header, because a switch on a null section
                            // string takes the default branch.
                            throw new Exception(string.Format("Line {0} is not in a known section.", line));
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the inner message is kept, not the inner exception or its type, and lines
                // added before the failing line stay in the lists.
                throw new Exception("Failed to parse script file " + filePath + ". " + ex.Message);
            }
        }

        public List<string> Commands { get { return m_commands; } }
        public List<string> PlusCodeRules { get { return m_plusCodeRules; } }
        public List<string> ProductConfigurationRules { get { return m_productConfigurationRules; } }
        public bool CommandsExist { get { return m_commands.Count > 0; } }
        public bool PlusCodeRulesExist { get { return m_plusCodeRules.Count > 0; } }
        public bool ProductConfigurationRulesExist { get { return m_productConfigurationRules.Count > 0; } }
        public int? Priority { get; private set; }
    }
}
