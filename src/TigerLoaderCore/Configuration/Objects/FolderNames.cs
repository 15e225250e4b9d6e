/*
 * Holds the Bootloader folder name, read as text from one XML element.
 */
using System.Xml.Serialization;

namespace TigerLoaderCore.Configuration.Objects
{
    public class FolderNames
    {
        #region Properties
        [XmlElement("Bootloader")]
        public string Bootloader { get; set; }
        #endregion
    }
}
