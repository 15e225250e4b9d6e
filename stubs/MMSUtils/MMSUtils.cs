// Stand-in for the MMS client library (MMSUtils), which needs the native MMS stack and a device.
// It keeps the IED's variables in a text file, variables.txt, one "LD/variable=value" a line, in
// the folder that the environment setting TIGERLOADER_MMS_DIR names.
using System;
using System.Collections.Generic;
using System.IO;

namespace MMSUtils
{
    /// <summary>
    /// A data point "LD/variable": the logical device and the variable in it.
    /// </summary>
    public class MMSObject
    {
        public MMSObject(string dataPoint)
        {
            int index = dataPoint.IndexOf('/');
            if (index < 1 || index == dataPoint.Length - 1)
                throw new Exception(string.Format("Data point {0} is not of the form LD/variable.", dataPoint));
            LogicalDevice = dataPoint.Substring(0, index);
            VariableName = dataPoint.Substring(index + 1);
        }

        public string LogicalDevice { get; private set; }
        public string VariableName { get; private set; }
    }

    /// <summary>
    /// A connection to the MMS server of an IED.
    /// </summary>
    public class MMSConnection
    {
        public const string FolderSetting = "TIGERLOADER_MMS_DIR";
        private readonly string m_serverName;
        private readonly string m_ip;
        private string m_file;

        public MMSConnection(string serverName, string ip, string password, int timeout, bool useOTP)
        {
            m_serverName = serverName;
            m_ip = ip;
        }

        public bool Connect(out string log)
        {
            string folder = Environment.GetEnvironmentVariable(FolderSetting);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                log = string.Format("MMS server {0} at {1} not reachable ({2} names no folder).\n", m_serverName, m_ip, FolderSetting);
                return false;
            }
            m_file = Path.Combine(folder, "variables.txt");
            log = string.Format("Connected to MMS server {0} at {1}.\n", m_serverName, m_ip);
            return true;
        }

        public bool Disconnect(out string log)
        {
            log = string.Format("Disconnected from MMS server {0}.\n", m_serverName);
            m_file = null;
            return true;
        }

        public bool Read(string logicalDevice, string variableName, out string value, out string log)
        {
            string key = logicalDevice + "/" + variableName;
            if (m_file != null && Load().TryGetValue(key, out value))
            {
                log = string.Format("Read {0} = {1}.\n", key, value);
                return true;
            }
            value = string.Empty;
            log = string.Format("Read {0} failed: no such variable.\n", key);
            return false;
        }

        public bool Write(string logicalDevice, string variableName, string data, out string log)
        {
            string key = logicalDevice + "/" + variableName;
            Dictionary<string, string> variables = m_file != null ? Load() : null;
            if (variables == null || !variables.ContainsKey(key))
            {
                log = string.Format("Write {0} failed: no such variable.\n", key);
                return false;
            }
            variables[key] = data;
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> variable in variables)
                lines.Add(variable.Key + "=" + variable.Value);
            File.WriteAllLines(m_file, lines);
            log = string.Format("Wrote {0} = {1}.\n", key, data);
            return true;
        }

        private Dictionary<string, string> Load()
        {
            var variables = new Dictionary<string, string>();
            if (!File.Exists(m_file))
                return variables;
            foreach (string line in File.ReadAllLines(m_file))
            {
                int index = line.IndexOf('=');
                if (index > 0)
                    variables[line.Substring(0, index)] = line.Substring(index + 1);
            }
            return variables;
        }
    }
}
