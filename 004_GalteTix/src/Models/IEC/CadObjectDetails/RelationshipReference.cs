using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CadObjectDetails
{
    /// <summary>
    /// Defines a simple reference to a relationship between Parent and Child
    /// </summary>
    [XmlRoot(ElementName = "relationship")]
    public class RelationshipReference
    {
        /// <summary>
        /// A reference to the ID of the relationship/component
        /// </summary>
        [XmlAttribute(AttributeName = "rid")]
        public string Rid { get; set; }
    }
}
