/*
 * WaitWhileStoring is a plain bool, so an absent element deserializes as false. MagicString stays
 * null in that case.
 */
using System.Xml.Serialization;

namespace TigerLoaderCore.Configuration.Objects
{
    public class Miscellaneous
    {
        #region Properties
        [XmlElement("MagicString")]
        public string MagicString { get; set; }

        [XmlElement("WaitWhileStoring")]
        public bool WaitWhileStoring { get; set; }
        #endregion
    }
}
