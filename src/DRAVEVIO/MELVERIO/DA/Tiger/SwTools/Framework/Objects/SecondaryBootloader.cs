/*
 * Holds secondary bootloader version data: MinimumVersion is the only value taken from or written
 * to XML, and CurrentVersion and AvailableVersion are filled at runtime and compared as
 * System.Version values.
 */
using System;
using System.Xml.Serialization;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Objects
{
    public class SecondaryBootloader
    {
        public SecondaryBootloader()
        {
        }

        #region "XML attributes"
        [XmlAttribute("MinimumVersion")]
        public string MinimumVersion
        {
            get;
            set;
        }
        #endregion

        #region "XML ignore"
        [XmlIgnore]
        public string CurrentVersion
        {
            get;
            set;
        }

        [XmlIgnore]
        public string AvailableVersion
        {
            get;
            set;
        }

        [XmlIgnore]
        public bool UpdateNeeded
        {
            // False when either string is null or empty; otherwise both are parsed and the result
            // is true when the current version is strictly below the minimum, e.g. "2.9" against
            // "2.10" gives true and equal versions give false. A string that is not a valid
            // version throws from the Version constructor.
            get
            {
                if ((string.IsNullOrEmpty(this.MinimumVersion)) || (string.IsNullOrEmpty(this.CurrentVersion)))
                {
                    // Not enough information to compare versions.
                    return false;
                }

                Version minVersion = new Version(MinimumVersion);
                Version curVersion = new Version(CurrentVersion);

                if (curVersion.CompareTo(minVersion) < 0)
                {
                    return true;
                }

                return false;
            }
        }

        [XmlIgnore]
        public bool UpdateAvailable
        {
            // Uses the same checks as UpdateNeeded, with the available version in place of the
            // minimum.
            get
            {
                if ((string.IsNullOrEmpty(this.CurrentVersion)) || (string.IsNullOrEmpty(this.AvailableVersion)))
                {
                    // Not enough information to compare versions.
                    return false;
                }

                Version currentVersion = new Version(CurrentVersion);
                Version availableVersion = new Version(AvailableVersion);

                if (currentVersion.CompareTo(availableVersion) < 0)
                {
                    return true;
                }

                return false;
            }
        }
        #endregion
    }
}
