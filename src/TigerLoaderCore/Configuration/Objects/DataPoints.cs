/*
 * Holds a single XML element, StoringFlag, which is read as raw text.
 */
using System.Xml.Serialization;

namespace TigerLoaderCore.Configuration.Objects
{
    public class DataPoints
    {
        #region Properties
        [XmlElement("StoringFlag")]
        public string StoringFlag { get; set; }
        #endregion
    }
}
