/*
 * Holds MMS connection settings from XML. ConnectionTimeout is read as a nullable integer, so a
 * missing element leaves it null. The other timing values stay strings for callers to parse.
 */
using System.Xml.Serialization;

namespace TigerLoaderCore.Configuration.Objects
{
    public class MMS
    {
        #region Properties
        [XmlElement("ServerName")]
        public string ServerName { get; set; }

        [XmlElement("ConnectionTimeout")]
        public int? ConnectionTimeout { get; set; }

        [XmlElement("OpenConnectionTimeout")]
        public string OpenConnectionTimeout { get; set; }

        [XmlElement("WaitBeforeRetryOpen")]
        public string WaitBeforeRetryOpen { get; set; }
        #endregion
    }
}
