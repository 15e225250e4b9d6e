/*
 * XML-mapped single release-note entry: Category and Severity come from attributes, and the
 * Description text comes from a child element.
 */
using System.Xml.Serialization;

namespace AlmeLin.Update.ReleaseNotes
{
    [XmlType("Note")]
    public class Note
    {
        public Note()
        {
        }

        [XmlAttribute("Category")]
        public NoteCategory Category { get; set; }

        [XmlAttribute("Severity")]
        public NoteSeverity Severity { get; set; }

        [XmlElement("Description")]
        public string Description { get; set; }
    }
}
