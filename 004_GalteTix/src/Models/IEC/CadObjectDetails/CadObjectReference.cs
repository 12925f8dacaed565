using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CadObjectDetails
{
    /// <summary>
    /// Defines a reference to a known cadobject from the IEC API of Catia V5.
    /// References are simplified variants of the complete CAD Object model
    /// </summary>
    [XmlRoot(ElementName = "cadobject")]
    public class CadObjectReference
    {
        /// <summary>
        /// CADID of the referenced object
        /// </summary>
        [XmlAttribute(AttributeName = "cadid")]
        public string Cadid { get; set; }

        /// <summary>
        /// firstentry
        /// </summary>
        [XmlAttribute(AttributeName = "firstentry")]
        public string FirstEntry { get; set; }

        /// <summary>
        /// PHID of the referenced object
        /// </summary>
        [XmlAttribute(AttributeName = "phid")]
        public string Phid { get; set; }

        /// <summary>
        /// Type of the reference, for example ROOT
        /// </summary>
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Directory name of the referenced object
        /// </summary>
        [XmlAttribute(AttributeName = "dirname")]
        public string Dirname { get; set; }

        /// <summary>
        /// Contains a list of child object references.
        /// </summary>
        [XmlElement(ElementName = "cadobject")]
        public List<CadObjectReference> Cadobject { get; set; }

        /// <summary>
        /// Contains the relationship of this reference to it's parent or this references child elements
        /// </summary>
        [XmlElement(ElementName = "relationship")]
        public RelationshipReference Relationship { get; set; }

        /// <summary>
        /// Has this reference been processed yet?
        /// </summary>
        [XmlAttribute(AttributeName = "childrenprocessed")]
        public string Childrenprocessed { get; set; }

        /// <summary>
        /// Type of the data, for example part, assembly, product, drawing, ...
        /// </summary>
        [XmlAttribute(AttributeName = "bustype")]
        public string Bustype { get; set; }
    }
}
