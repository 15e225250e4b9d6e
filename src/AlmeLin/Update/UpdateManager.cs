/*
 * Looks in an update folder for a newer build and asks the user whether to run an update. The
 * constructor stores the instructions and current version, then builds the path to UpdateInfo.xml
 * at once. If that file's folder is missing it warns the user; otherwise it loads the file into
 * _updateInfo. LatestVersion, UpdateAvailable and ReleaseNotes all read from that loaded object,
 * so they give null or false when nothing was loaded. SaveUpdateInstructions writes the
 * instructions out to a temp file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using AlmeLin.Update.ReleaseNotes;

namespace AlmeLin.Update
{
    public class UpdateManager
    {
        /// <summary>
        /// Stays null when the update folder is missing; LatestVersion and ReleaseNotes test it
        /// before use.
        /// </summary>
        private UpdateInfo _updateInfo = null;

        public UpdateManager(string productName, string targetExecutable, string targetWindowName, string url, Version currentVersion, string platform)
        {
            this.Instructions = new UpdateInstructions(productName, targetExecutable, targetWindowName, url, platform, currentVersion);
            this.CurrentVersion = currentVersion;
            // Instructions must be set first, since CheckForUpdates reads its URL and Platform.
            // The check, and any warning dialog, runs inside the constructor.
            this.CheckForUpdates();
        }

        /// <summary>
        /// Only the folder part of the path is checked, not the file itself. Any exception, such as
        /// one from a malformed path, counts as invalid.
        /// </summary>
        private bool IsURLValid(string url)
        {
            try
            {
                return System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(url));
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void InformOfInvalidURL(string url)
        {
            string caption = "Failed to check for updates";

            StringBuilder messageText = new StringBuilder();
            messageText.AppendLine(this.Instructions.ProductName + " cannot find update location:");
            messageText.AppendLine("");
            messageText.AppendLine(url);

            var messageBoxIcon = MessageBoxIcon.Warning;
            var messageBoxButtons = MessageBoxButtons.OK;

            System.Windows.Forms.MessageBox.Show(messageText.ToString(), caption, messageBoxButtons, messageBoxIcon);
        }

        private void CheckForUpdates()
        {
            // No separator is added between URL and Platform, so URL needs a trailing backslash:
            // URL @"D:\Updates\" with platform "x86" gives @"D:\Updates\x86\UpdateInfo.xml".
            string updateInfoPath = string.Format(@"{0}{1}\{2}", this.Instructions.URL, this.Instructions.Platform, @"UpdateInfo.xml");

            this.ValidURL = IsURLValid(updateInfoPath);

            if (!this.ValidURL)
            {
                InformOfInvalidURL(updateInfoPath);
            }
            else
            {
                // Deserialization errors are not caught here and propagate out of the constructor.
                this._updateInfo = UpdateInfoFactory.DeserializeUpdateInfo(updateInfoPath);
            }
        }

        /// <summary>
        /// Needs loaded update info, because LatestVersion is formatted directly, and ToString(4)
        /// needs both versions to have all four parts. Returns the user's Yes or No; when no update
        /// exists, the question offers a repair run.
        /// </summary>
        public System.Windows.Forms.DialogResult PromptToStartUpdate()
        {
            string caption = string.Empty;

            if (this.UpdateAvailable)
            {
                caption = "Update available";
            }
            else
            {
                caption = "No updates found";
            }

            StringBuilder messageText = new StringBuilder();
            messageText.AppendLine("Current version running:\t" + this.CurrentVersion.ToString(4));
            messageText.AppendLine("Latest version available:\t" + LatestVersion.ToString(4));
            messageText.AppendLine("");

            if (this.UpdateAvailable)
            {
                messageText.AppendLine("There is new " + this.Instructions.ProductName + " version available! Would you like to start automatic update process and update your files to latest available?");
            }
            else
            {
                messageText.AppendLine("You already have the latest version available. Would you like to start automatic update process anyway and repair your current files?");
            }

            var messageBoxIcon = MessageBoxIcon.Warning;

            if (this.UpdateAvailable)
            {
                messageBoxIcon = MessageBoxIcon.Warning;
            }
            else
            {
                messageBoxIcon = MessageBoxIcon.Question;
            }

            var messageBoxButtons = MessageBoxButtons.YesNo;

            return System.Windows.Forms.MessageBox.Show(messageText.ToString(), caption, messageBoxButtons, messageBoxIcon);
        }

        public string SaveUpdateInstructions()
        {
            // The caller gets the path of a new temp file that holds the instructions as XML, and
            // is left to delete it.
            string instructionsFilePath = System.IO.Path.GetTempFileName();

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(UpdateInstructions));

            System.IO.StreamWriter writer = new System.IO.StreamWriter(instructionsFilePath);

            serializer.Serialize(writer, this.Instructions);

            writer.Close();

            return instructionsFilePath;
        }


        public bool ValidURL { get; private set; }

        public UpdateInstructions Instructions { get; private set; }

        public bool UpdateAvailable
        {
            get
            {
                if (CurrentVersion != null && LatestVersion != null)
                {
                    Version current = new Version(CurrentVersion.Major, CurrentVersion.Minor, CurrentVersion.Build);
                    Version latest = new Version(LatestVersion.Major, LatestVersion.Minor, LatestVersion.Build);

                    int compareResult = current.CompareTo(latest);

                    // Currently running version is older than available
                    if (compareResult < 0)
                    {
                        return true;
                    }
                    // Same version as available
                    else if (compareResult == 0)
                    {
                        return false;
                    }
                    // Currently running version is newer than latest available
                    else if (compareResult > 0)
                    {
                        return false;
                    }
                }

                return false;
            }
        }

        public Version LatestVersion
        {
            get
            {
                if (this._updateInfo != null)
                {
                    // Parses the Version string from the XML on every read; a string that is not a
                    // valid version throws.
                    return new Version(this._updateInfo.Version);
                }

                return null;
            }
        }

        public Version CurrentVersion { get; private set; }

        public List<ReleaseNote> ReleaseNotes
        {
            get
            {
                if (this._updateInfo != null)
                {
                    // Null when no update info was loaded.
                    return this._updateInfo.ReleaseNotes;
                }

                return null;
            }
        }
    }
}
