/*
 * Identifies a bootloader image file and its version by searching the file's bytes for fixed
 * marker patterns. The constructor checks the path, marks the type Unknown and runs the parse at
 * once, so Type and Version are settled when construction ends. The parse tries three patterns in
 * turn, each later one only while the type is still Unknown, and a match counts only if the four
 * bytes next to it parse as a System.Version. ToString renders Type and Version for display.
 */
using System;
using System.IO;
using System.Text;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Objects
{
    public class BootloaderImage
    {
        public BootloaderImage(string filePath)
        {
            // A missing argument and a non-existent file both raise a plain Exception, so no
            // instance is built without an existing file.
            if (string.IsNullOrEmpty(filePath)) throw new Exception("File path parameter is null or empty!");

            if (File.Exists(filePath))
            {
                this.FilePath = filePath;
            }
            else
            {
                throw new Exception(string.Format("{0} does not exist!", filePath));
            }

            this.Type = BootloaderType.Unknown;

            ParseBootloaderImage();
        }

        private void ParseBootloaderImage()
        {
            // The second pattern equals the last eight bytes of the first, so it finds the marker
            // without the four leading zero bytes; for that pattern the version is read after the
            // marker instead of before it.
            byte[] primaryPattern = new byte[12] { 0x00, 0x00, 0x00, 0x00, 0x50, 0x52, 0x49, 0x4D, 0x42, 0x4F, 0x4F, 0x54 };
            byte[] primaryPattern2 = new byte[8] { 0x50, 0x52, 0x49, 0x4D, 0x42, 0x4F, 0x4F, 0x54 };
            byte[] secondaryPattern = new byte[7] { 0x53, 0x42, 0x4F, 0x4F, 0x54, 0x20, 0x56 };
            int index = 0;

            byte[] fullBytes = File.ReadAllBytes(this.FilePath);
            index = DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Misc.Patterns.IndexOf(fullBytes, primaryPattern);
            if (index > -1)
            {
                // The version text for the first pattern is read from the four bytes just before
                // the match.
                index = index - 4;
                byte[] versionBytes = new byte[4];
                int i = 0;
                for (int j = index; j < index + 4; j++)
                {
                    versionBytes[i] = fullBytes[j];
                    i++;
                }
                // Only a successful parse sets the type; otherwise the search falls through to the
                // next pattern.
                if(this.ParseVersion(Encoding.Default.GetString(versionBytes)))
                {
                    this.Type = BootloaderType.Primary;
                }
            }

            if (this.Type == BootloaderType.Unknown)
            {
                index = DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Misc.Patterns.IndexOf(fullBytes, primaryPattern2);
                if (index > -1)
                {
                    // Skips the eight pattern bytes so the version is the four bytes directly
                    // after the match.
                    index = index + 8;
                    byte[] versionBytes = new byte[4];
                    int i = 0;
                    for (int j = index; j < index + 4; j++)
                    {
                        versionBytes[i] = fullBytes[j];
                        i++;
                    }
                    if (this.ParseVersion(Encoding.Default.GetString(versionBytes)))
                    {
                        this.Type = BootloaderType.Primary;
                    }
                }
            }

            if (this.Type == BootloaderType.Unknown)
            {
                index = DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Misc.Patterns.IndexOf(fullBytes, secondaryPattern);
                if (index > -1)
                {
                    // Skips the seven pattern bytes; a version found here marks the image
                    // Secondary rather than Primary.
                    index = index + 7;
                    byte[] versionBytes = new byte[4];
                    int i = 0;
                    for (int j = index; j < index + 4; j++)
                    {
                        versionBytes[i] = fullBytes[j];
                        i++;
                    }
                    if (this.ParseVersion(Encoding.Default.GetString(versionBytes)))
                    {
                        this.Type = BootloaderType.Secondary;
                    }
                }
            }
        }

        /// <summary>
        /// The Version constructor needs at least major and minor parts, so bytes such as
        /// '2','.','0','5' parse, while non-numeric bytes throw; that is caught and reported as
        /// false, leaving Version unchanged.
        /// </summary>
        private bool ParseVersion(string versionAsString)
        {
            try
            {
                this.Version = new Version(versionAsString);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override string ToString()
        {
            switch (this.Type)
            {
                case BootloaderType.Primary:
                case BootloaderType.Secondary:
                    {
                        // Minor is padded to two digits, so the bytes "2.05" (Version 2.5) print
                        // as "Primary bootloader, version 2.05".
                        string version = string.Format("{0}.{1}", this.Version.Major.ToString(), this.Version.Minor.ToString("D2"));
                        return string.Format("{0} bootloader, version {1}", this.Type.ToString(), version);
                    }
                case BootloaderType.Unknown:
                    {
                        return "Bootloader image description not available.";
                    }
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /******************** Properties ********************/
        #region "Properties"
        public string FilePath
        {
            get;
            private set;
        }

        public BootloaderType Type
        {
            get;
            private set;
        }

        public Version Version
        {
            get;
            private set;
        }
        #endregion
    }
}
