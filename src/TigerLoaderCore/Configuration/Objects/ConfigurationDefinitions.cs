/*
 * Root object for XML serialization. It holds a list wrapped in a Configurations element, and each
 * list item is written as a Configuration element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TigerLoaderCore.Configuration.Objects
{
    public class ConfigurationDefinitions
    {
        #region Properties
        [XmlArray]
        [XmlArrayItem(ElementName="Configuration")]
        public List<Configuration> Configurations { get; set; }
        #endregion
    }
}
