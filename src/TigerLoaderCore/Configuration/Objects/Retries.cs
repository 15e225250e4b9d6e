/*
 * Holds retry counts from XML as nullable integers. Null means the element was absent, which is
 * distinct from an explicit zero.
 */
using System.Xml.Serialization;

namespace TigerLoaderCore.Configuration.Objects
{
    public class Retries
    {
        #region Properties
        [XmlElement("GetSuccessfulDiagnosis")]
        public int? GetSuccessfulDiagnosis { get; set; }

        [XmlElement("Delete")]
        public int? Delete { get; set; }
        #endregion
    }
}
