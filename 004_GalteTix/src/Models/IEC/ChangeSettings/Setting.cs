/*
 * Maps one setting element's three string attributes; values are kept as text, and an attribute
 * missing from the XML leaves its property null.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.ChangeSettings
{
    [XmlRoot(ElementName = "setting")]
    public class Setting
    {
        [XmlAttribute(AttributeName = "action")]
        public string Action { get; set; }

        [XmlAttribute(AttributeName = "securitycontextname")]
        public string SecurityContextName { get; set; }

        [XmlAttribute(AttributeName = "result")]
        public string Result { get; set; }
    }
}
