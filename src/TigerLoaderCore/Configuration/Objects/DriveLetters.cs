/*
 * Maps the CDrive and DDrive XML elements to strings. A value stays null when its element is
 * absent.
 */
using System.Xml.Serialization;

namespace TigerLoaderCore.Configuration.Objects
{
    public class DriveLetters
    {
        #region Properties
        [XmlElement("CDrive")]
        public string CDrive { get; set; }

        [XmlElement("DDrive")]
        public string DDrive { get; set; }
        #endregion
    }
}
