/*
 * Collects the wait durations read from XML for boot, firmware update, storing, factory settings,
 * ARP and retry steps, with separate front-port and rear-port values where the two differ. Types
 * vary. A malformed number in a nullable-integer element makes deserialization itself throw. The
 * string values are converted only by the callers that read them, so a bad value surfaces there.
 */
using System.Xml.Serialization;

namespace TigerLoaderCore.Configuration.Objects
{
    public class WaitingTimes
    {
        #region Properties
        /// <summary>
        /// Nullable, so an absent element gives null rather than zero. The BootBl pair below
        /// follows the same rule.
        /// </summary>
        [XmlElement("BootAppFrontPort")]
        public int? BootAppFrontPort { get; set; }

        /// <summary>
        /// Seconds to wait after sending Boot command on Application in port 2
        /// </summary>
        [XmlElement("BootAppRearPort")]
        public int? BootAppRearPort { get; set; }

        [XmlElement("BootBlFrontPort")]
        public int? BootBlFrontPort { get; set; }

        [XmlElement("BootBlRearPort")]
        public int? BootBlRearPort { get; set; } 

        /// <summary>
        /// Unlike the boot waits above, the firmware-update waits are strings. Each of the four
        /// port and mode combinations is parsed by its caller.
        /// </summary>
        [XmlElement("FwupdateBinBlRearPort")]
        public string FwupdateBinBlRearPort { get; set; }

        [XmlElement("FwupdateBinBlFrontPort")]
        public string FwupdateBinBlFrontPort { get; set; }

        [XmlElement("FwupdateBinAppRearPort")]
        public string FwupdateBinAppRearPort { get; set; }

        [XmlElement("FwupdateBinAppFrontPort")]
        public string FwupdateBinAppFrontPort { get; set; }

        [XmlElement("GetNewDiagnosis")]
        public string GetNewDiagnosis { get; set; }

        /// <summary>
        /// Unsigned and nullable, so a negative value in the XML fails deserialization instead of
        /// reaching callers.
        /// </summary>
        [XmlElement("StoringVerify")]
        public uint? StoringVerify { get; set; }

        /// <summary>
        /// Signed, unlike StoringVerify, so a negative value is accepted here.
        /// </summary>
        [XmlElement("StoringLoop")]
        public int? StoringLoop { get; set; }

        [XmlElement("RetryDelete")]
        public string RetryDelete { get; set; }

        [XmlElement("ARP")]
        public string ARP { get; set; }

        [XmlElement("ChangeModeToApplication")]
        public string ChangeModeToApplication { get; set; }

        [XmlElement("FactorySettingsStore")]
        public string FactorySettingsStore { get; set; }

        [XmlElement("FactorySettingsRestore")]
        public string FactorySettingsRestore { get; set; }

        [XmlElement("StoreFactorySettingsBootApp")]
        public string StoreFactorySettingsBootApp { get; set; }

        [XmlElement("RestoreFactorySettingsBootApp")]
        public string RestoreFactorySettingsBootApp { get; set; }

        [XmlElement("WaitWhileFileLockReleased")]
        public string WaitWhileFileLockReleased { get; set; }

        [XmlElement("RunFwUpdateBlRearPort")]
        public string RunFwUpdateBlRearPort { get; set; }

        [XmlElement("RunFwUpdateBlFrontPort")]
        public string RunFwUpdateBlFrontPort { get; set; }

        [XmlElement("RunFwUpdateAppRearPort")]
        public string RunFwUpdateAppRearPort { get; set; }

        [XmlElement("RunFwUpdateAppFrontPort")]
        public string RunFwUpdateAppFrontPort { get; set; }

        [XmlElement("RetryOpenCommunication")]
        public string RetryOpenCommunication { get; set; }
        #endregion
    }
}
