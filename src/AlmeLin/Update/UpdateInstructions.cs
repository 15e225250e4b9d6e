/*
 * Holds the settings for updating one product: its executable, window name, URL, platform and
 * installed version. XmlSerializer round-trips it, with CurrentVersion written and read through
 * CurrentVersionText, and UsePlatformFolder is derived from that version.
 */
using System;
using System.Xml.Serialization;

namespace AlmeLin.Update
{
	public class UpdateInstructions
	{
		/// <summary>
		/// XmlSerializer needs this parameterless constructor to build instances.
		/// </summary>
		public UpdateInstructions() {}

		public UpdateInstructions(string productName, string targetExecutable, string targetWindowName, string url,
			string platform, Version currentVersion)
		{
			ProductName = productName;
			TargetExecutable = targetExecutable;
			TargetWindowName = targetWindowName;
			URL = url;
			Platform = platform;
			CurrentVersion = currentVersion;
		}

		public string FilePath { get; set; }

		public string ProductName { get; set; }

		public string TargetExecutable { get; set; }

		public string TargetWindowName { get; set; }

		public string URL { get; set; }

		public string Platform { get; set; }

		[XmlIgnore]
		public Version CurrentVersion { get; set; }

		/// <summary>
		/// CurrentVersion as text, since XmlSerializer cannot write or read a Version.
		/// </summary>
		[XmlElement("CurrentVersion")]
		public string CurrentVersionText
		{
			get { return CurrentVersion == null ? null : CurrentVersion.ToString(); }
			set { CurrentVersion = value == null ? null : new Version(value); }
		}

		public bool UsePlatformFolder
		{
			get
			{
				return !(CurrentVersion < new Version("3.4.0.0"));
			}
		}
	}
}
