/*
 * One offered security context; isdefault stays text, and Convert.ToBoolean in LoginResponse
 * throws on anything but true or false.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.Login
{
    [XmlRoot(ElementName = "securitycontext")]
    public class SecurityContext
    {
        [XmlAttribute(AttributeName = "isdefault")]
        public string Isdefault { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
    }
}
