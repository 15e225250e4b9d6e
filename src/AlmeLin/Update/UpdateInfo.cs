/*
 * Maps one update entry to XML: Version becomes an attribute and each ReleaseNote an element under
 * a ReleaseNotes wrapper, which starts as an empty list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using AlmeLin.Update.ReleaseNotes;

namespace AlmeLin.Update
{
	[XmlInclude(typeof(ReleaseNote))]
	public class UpdateInfo
	{
		[XmlAttribute("Version")]
		public string Version { get; set; }

		[XmlArray("ReleaseNotes")]
	[XmlArrayItem("ReleaseNote")]
		public List<ReleaseNote> ReleaseNotes = new List<ReleaseNote>();
	}
}
