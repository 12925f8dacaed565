/*
 * Maps a relationship element down to its rid attribute alone.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.Checkout
{
    [XmlRoot(ElementName = "relationship")]
    public class RelationshipReference
    {
        [XmlAttribute(AttributeName = "rid")]
        public string Rid { get; set; }
    }
}
