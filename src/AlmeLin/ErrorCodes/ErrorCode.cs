/*
 * Maps one error entry to XML, with method name, error number and description stored as element
 * attributes.
 */
using System.Xml.Serialization;

namespace AlmeLin.ErrorCodes
{
    public class ErrorCode
    {
        [XmlAttribute("MethodName")]
        public string MethodName { get; set; }

        [XmlAttribute("ErrorNumber")]
        public string ErrorNumber { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }
    }
}
