/*
 * Holds one UCP setting, WaitAfterClosed, read from XML as unparsed text.
 */
using System.Xml.Serialization;

namespace TigerLoaderCore.Configuration.Objects
{
    public class UCP
    {
        #region Properties
        [XmlElement("WaitAfterClosed")]
        public string WaitAfterClosed { get; set; }
        #endregion
    }
}
