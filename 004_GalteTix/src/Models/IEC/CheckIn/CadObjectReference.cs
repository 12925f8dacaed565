/*
 * Holds a lightweight cadobject node for describing structure: a few identifying attributes,
 * nested child cadobject elements of the same type, and an optional single relationship element.
 * The recursion through Cadobject lets one instance hold a whole tree. Unlike CadObject, it
 * carries none of the full object data.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CheckIn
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
		/// Children repeat directly under this element without a wrapper. The list starts null, so
		/// a leaf node writes no children.
		/// </summary>
		[XmlElement(ElementName = "cadobject")]
		public List<CadObjectReference> Cadobject { get; set; }
		/// <summary>
		/// A single element, not a list; only its rid attribute is kept.
		/// </summary>
		[XmlElement(ElementName = "relationship")]
		public RelationshipReference Relationship { get; set; }
		[XmlAttribute(AttributeName = "childrenprocessed")]
		public string Childrenprocessed { get; set; }
	}
}
