/*
 * Maps a cadobject element used as a node of a structure tree. It holds identifying attributes,
 * nested cadobject children mapped recursively to further references, and an optional relationship
 * that carries only its rid.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace GalteTix.Models.IEC.Checkout
{
    [XmlRoot(ElementName = "cadobject")]
    public class CadObjectReference
    {
        [XmlAttribute(AttributeName = "cadid")]
        public string Cadid { get; set; }
        [XmlAttribute(AttributeName = "firstentry")]
        public string FirstEntry { get; set; }
        [XmlAttribute(AttributeName = "phid")]
        public string Phid { get; set; }
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }
        [XmlAttribute(AttributeName = "dirname")]
        public string Dirname { get; set; }
        /// <summary>
        /// Unwrapped, so each nested cadobject element becomes one child node, at any depth.
        /// </summary>
        [XmlElement(ElementName = "cadobject")]
        public List<CadObjectReference> Cadobject { get; set; }
        [XmlElement(ElementName = "relationship")]
        public RelationshipReference Relationship { get; set; }
        [XmlAttribute(AttributeName = "childrenprocessed")]
        public string Childrenprocessed { get; set; }
    }
}
