/*
 * Binds only the rid attribute of a relationship element; anything else on it is ignored when
 * reading.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CheckIn
{
    [XmlRoot(ElementName = "relationship")]
    public class RelationshipReference
	{
		[XmlAttribute(AttributeName = "rid")]
		public string Rid { get; set; }
	}
}
