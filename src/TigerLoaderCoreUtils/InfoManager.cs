using System;
using System.Collections.Generic;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Keeps the names of the script commands the core supports.
    /// </summary>
    public static class InfoManager
    {
        private static List<SupportedCommand> m_supportedCommands = new List<SupportedCommand>();

        public static void AddSupportedCommand(string name)
        {
            if (GetKnownCommand(name) == null)
                m_supportedCommands.Add(new SupportedCommand(name));
        }

        /// <summary>
        /// Finds a command by name, ignoring case. An unknown name gives a command of that name, so
        /// validation reports it as not found.
        /// </summary>
        public static SupportedCommand GetSupportedCommand(string name)
        {
            return GetKnownCommand(name) ?? new SupportedCommand(name);
        }

        private static SupportedCommand GetKnownCommand(string name)
        {
            return m_supportedCommands.Find(c => string.Equals(c.SupportedCommandName, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
