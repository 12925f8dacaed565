using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding
{
    /// <summary>
    /// This object doesn't hold all the information
    /// </summary>
    [XmlRoot(ElementName = "relationship")]
    public class RelationshipReference
    {
        [XmlAttribute(AttributeName = "rid")]
        public string Rid { get; set; }
    }
}
