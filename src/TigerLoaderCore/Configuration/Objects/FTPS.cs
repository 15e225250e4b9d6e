/*
 * Holds FTPS connection timing settings from XML as raw strings. Callers parse them, and each
 * stays null when its element is missing.
 */
using System.Xml.Serialization;

namespace TigerLoaderCore.Configuration.Objects
{
    public class FTPS
    {
        #region Properties
        [XmlElement("OpenConnectionTimeout")]
        public string OpenConnectionTimeout { get; set; }

        [XmlElement("WaitBeforeRetryOpen")]
        public string WaitBeforeRetryOpen { get; set; }
        #endregion
    }
}
