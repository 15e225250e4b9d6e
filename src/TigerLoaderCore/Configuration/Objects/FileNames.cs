/*
 * Groups the file-name strings read from XML, such as marker files for ready, error, mount and
 * erase, plus the flash and file-system image names. Each XML element name equals its property
 * name, and a value remains null when its element is omitted.
 */
using System;
using System.Xml.Serialization;

namespace TigerLoaderCore.Configuration.Objects
{
    public class FileNames
    {
        #region Properties
        [XmlElement("Debug")]
        public string Debug { get; set; }

        [XmlElement("CPUEeprom")]
        public string CPUEeprom { get; set; }

        [XmlElement("Flash")]
        public string Flash { get; set; }

        /// <summary>
        /// Inside this class the name DateTime refers to this string property. Code added here must
        /// write System.DateTime to reach the framework type.
        /// </summary>
        [XmlElement("DateTime")]
        public string DateTime { get; set; }

        [XmlElement("StoreFactorySettings")]
        public string StoreFactorySettings { get; set; }

        [XmlElement("RestoreFactorySettings")]
        public string RestoreFactorySettings { get; set; }

        [XmlElement("Ready")]
        public string Ready { get; set; }

        [XmlElement("Error")]
        public string Error { get; set; }

        [XmlElement("BootloaderTxt")]
        public string BootloaderTxt { get; set; }

        [XmlElement("MountFFS")]
        public string MountFFS { get; set; }

        [XmlElement("MountFFSOk")]
        public string MountFFSOk { get; set; }

        [XmlElement("MountFFSError")]
        public string MountFFSError { get; set; }

        [XmlElement("EraseFFS")]
        public string EraseFFS { get; set; }

        [XmlElement("IRIGB")]
        public string IRIGB { get; set; }

        [XmlElement("Warmboot")]
        public string Warmboot { get; set; }

        [XmlElement("FsimageBin")]
        public string FsimageBin { get; set; }

        /// <summary>
        /// The compressed image has its own entry, so its name is set separately from FsimageBin.
        /// </summary>
        [XmlElement("FsimageBinGz")]
        public string FsimageBinGz { get; set; }
        #endregion
    }
}
