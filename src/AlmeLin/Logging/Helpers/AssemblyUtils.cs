/*
 * Lists each assembly loaded in the current AppDomain as "Name Version", sorted ignoring case, and
 * joins them into one text block for error reports. The list is taken once in the constructor, so
 * assemblies loaded later do not appear.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace AlmeLin.Logging.Helpers
{
    /// <summary>
    /// Names and versions of the assemblies loaded in this program, for error reports.
    /// </summary>
    public class AssemblyUtils
    {
        public AssemblyUtils()
        {
            VersionInfos = new List<string>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var name = assembly.GetName();
                VersionInfos.Add(name.Name + " " + name.Version);
            }
            VersionInfos.Sort(StringComparer.OrdinalIgnoreCase);
        }

        public List<string> VersionInfos { get; private set; }

        public string VersionInfosAsString
        {
            get
            {
                StringBuilder text = new StringBuilder("Loaded assemblies:");
                foreach (string versionInfo in VersionInfos)
                    text.AppendLine().Append("  ").Append(versionInfo);
                return text.ToString();
            }
        }
    }
}
