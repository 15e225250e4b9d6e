/*
 * Plain XML-bound record for one slot: every attribute, Index included, stays a string, so nothing
 * is parsed or validated here.
 */
using System;
using System.Xml.Serialization;

namespace AlmeLin.Variants.Objects
{
	public class Slot
	{
	[XmlAttribute("Slots")]
	public string Slots { get; set; }

	[XmlAttribute("Index")]
	public string Index { get; set; }
		
	[XmlAttribute("Connection")]
	public string Connection { get; set; }
		
	[XmlAttribute("Description")]
	public string Description { get; set; }
	
	}
}
