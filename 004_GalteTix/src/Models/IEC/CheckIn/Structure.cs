/*
 * Holds the check-in structure element: "family" and "active" wrappers of cadobject references.
 * Both start empty, so each wrapper is written even with no items.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CheckIn
{
    [XmlRoot(ElementName = "structure")]
    public class Structure
	{
		[XmlArray(ElementName = "family")]
		[XmlArrayItem(ElementName = "cadobject")]
		public List<CadObjectReference> Family { get; set; } = new List<CadObjectReference>();

		[XmlArray(ElementName = "active")]
		[XmlArrayItem(ElementName = "cadobject")]
		public List<CadObjectReference> Active { get; set; } = new List<CadObjectReference>();

    }
}
