/*
 * Keeps the default rear-port and front-port addresses as strings from XML. No parsing or format
 * check is done here.
 */
using System.Xml.Serialization;

namespace TigerLoaderCore.Configuration.Objects
{
    public class IPAddresses
    {
        #region Properties
        [XmlElement("DefaultRearPort")]
        public string DefaultRearPort { get; set; }

        [XmlElement("DefaultFrontPort")]
        public string DefaultFrontPort { get; set; }
        #endregion
    }
}
