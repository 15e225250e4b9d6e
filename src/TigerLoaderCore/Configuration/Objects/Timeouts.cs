using System.Xml.Serialization;

namespace TigerLoaderCore.Configuration.Objects
{
    /// <summary>
    /// Units differ between entries: most are milliseconds, EraseFFSCheckFFS is in seconds, and
    /// entries without a note state no unit, so check each one before combining values.
    /// </summary>
    public class Timeouts
    {
        #region Properties
        /// <summary>
        /// timeout in milliseconds
        /// </summary>
        [XmlElement("Ping")]
        public string Ping { get; set; }

        /// <summary>
        /// Nullable so that a missing element can be told apart from a configured zero.
        /// </summary>
        [XmlElement("UpdateModeActive")]
        public int? UpdateModeActive { get; set; }

        /// <summary>
        /// timeout in milliseconds
        /// </summary>
        [XmlElement("DeleteExistTimeout")]
        public string DeleteExistTimeout { get; set; }

        /// <summary>
        /// timeout in milliseconds
        /// </summary>
        [XmlElement("MkDirExist")]
        public string MkDirExist { get; set; }

        /// <summary>
        /// timeout in milliseconds
        /// </summary>
        [XmlElement("FactorySettingsExistDest")]
        public string FactorySettingsExistDest { get; set; }

        /// <summary>
        /// timeout in milliseconds
        /// </summary>
        [XmlElement("FactorySettingsExistReady")]
        public string FactorySettingsExistReady { get; set; }

        /// <summary>
        /// timeout in milliseconds
        /// </summary>
        [XmlElement("FactorySettingsExistError")]
        public string FactorySettingsExistError { get; set; }

        /// <summary>
        /// timeout in seconds
        /// </summary>
        [XmlElement("EraseFFSCheckFFS")]
        public string EraseFFSCheckFFS { get; set; }

        /// <summary>
        /// timeout in milliseconds
        /// </summary>
        [XmlElement("EraseFFSExistDest")]
        public string EraseFFSExistDest { get; set; }

        /// <summary>
        /// timeout in milliseconds
        /// </summary>
        [XmlElement("EraseFFSExistReady")]
        public string EraseFFSExistReady { get; set; }

        /// <summary>
        /// timeout in milliseconds
        /// </summary>
        [XmlElement("EraseFFSExistError")]
        public string EraseFFSExistError { get; set; }

        /// <summary>
        /// timeout in milliseconds
        /// </summary>
        [XmlElement("SizeExist")]
        public string SizeExist { get; set; }

        /// <summary>
        /// timeout in milliseconds
        /// </summary>
        [XmlElement("EnableIRIGBTestModeExist")]
        public string EnableIRIGBTestModeExist { get; set; }

        /// <summary>
        /// Not nullable, so a missing element reads as 0 and cannot be told apart from a zero
        /// configured on purpose.
        /// </summary>
        [XmlElement("StoringOverall")]
        public uint StoringOverall { get; set; }

        /// <summary>
        /// The entries from here on state no unit, so confirm the unit in the code that uses them.
        /// </summary>
        [XmlElement("CheckIEDCurrentMode")]
        public string CheckIEDCurrentMode { get; set; }

        [XmlElement("ChangeIEDModeReopenCommunication")]
        public string ChangeIEDModeReopenCommunication { get; set; }

        [XmlElement("GetBootloaderInfoExist")]
        public string GetBootloaderInfoExist { get; set; }

        [XmlElement("MountCPartitionFirstCheck")]
        public string MountCPartitionFirstCheck { get; set; }

        [XmlElement("MountCPartitionSecondCheck")]
        public string MountCPartitionSecondCheck { get; set; }

        [XmlElement("PutFileExist")]
        public string PutFileExist { get; set; }

        [XmlElement("RenameExist")]
        public string RenameExist { get; set; }
        #endregion
    }
}
