/*
 * XML-serializable entry describing one FTP reply code class. Each property maps to an XML
 * attribute of the same name.
 */
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Enumerations;
using System.Xml.Serialization;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.FTP.Objects
{
    public class ReturnCodeType
    {
        [XmlAttribute("Enumeration")]
        public ReturnCodeTypeEnum Enumeration { get; set; }
        /// <summary>
        /// Held as a string, so the attribute text is kept as written rather than parsed into a
        /// number.
        /// </summary>
        [XmlAttribute("FirstDigit")]
        public string FirstDigit { get; set; }
        [XmlAttribute("Purpose")]
        public string Purpose { get; set; }
        [XmlAttribute("Description")]
        public string Description { get; set; }
    }
}
