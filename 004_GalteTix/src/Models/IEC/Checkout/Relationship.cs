/*
 * Maps one relationship element: identifiers and tree and structure flags as string attributes,
 * plus unwrapped attribute children. RelationshipReference reuses the element name but maps only
 * rid.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using GalteTix.Models.IEC.CheckIn;

namespace GalteTix.Models.IEC.Checkout
{
    [XmlRoot(ElementName = "relationship")]
    public class Relationship
    {
        [XmlAttribute(AttributeName = "rid")]
        public string Rid { get; set; }
        [XmlAttribute(AttributeName = "phid")]
        public string Phid { get; set; }
        [XmlAttribute(AttributeName = "reluuid")]
        public string Reluuid { get; set; }
        [XmlAttribute(AttributeName = "cadrelationship")]
        public string Cadrelationship { get; set; }
        [XmlAttribute(AttributeName = "topnode")]
        public string Topnode { get; set; }
        /// <summary>
        /// Each attribute child becomes one entry with no wrapper. Attribute resolves to the
        /// CheckIn class because this file has no using System.
        /// </summary>
        [XmlElement(ElementName = "attribute")]
        public List<Attribute> Attribute { get; set; }
        [XmlAttribute(AttributeName = "childdocid")]
        public string Childdocid { get; set; }
        [XmlAttribute(AttributeName = "modificationstatus")]
        public string Modificationstatus { get; set; }
        [XmlAttribute(AttributeName = "mustinstructure")]
        public string Mustinstructure { get; set; }
        [XmlAttribute(AttributeName = "mxid")]
        public string Mxid { get; set; }
        /// <summary>
        /// treeorder stays text, so ordering by it as a number needs an explicit parse.
        /// </summary>
        [XmlAttribute(AttributeName = "treeorder")]
        public string Treeorder { get; set; }
        [XmlAttribute(AttributeName = "ceStamp")]
        public string CeStamp { get; set; }
    }
}
