/*
 * Describes one listing entry: its raw line, name, size, modification time and an image excluded
 * from XML. Size is read-only and is set only through the two SetSize overloads, one taking text
 * and one a number.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces
{
    public interface IListItem
    {
        [XmlAttribute("RawLine")]
        string RawLine { get; set; }
        [XmlIgnore()]
        Bitmap Image { get; }
        [XmlAttribute("Name")]
        string Name { get; set; }
        [XmlAttribute("Size")]
        long Size { get; }
        [XmlAttribute("Modified")]
        DateTime Modified { get; set; }

        void SetSize(string size);
        void SetSize(long size);

    }
}
