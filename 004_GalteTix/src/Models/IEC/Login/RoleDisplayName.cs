/*
 * Pairs a role name with its display name, each taken from an attribute of one roledisplayname
 * element.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.Login
{
    [XmlRoot(ElementName = "roledisplayname")]
    public class RoleDisplayName
    {
        [XmlAttribute(AttributeName = "displayname")]
        public string Displayname { get; set; }

        [XmlAttribute(AttributeName = "rolename")]
        public string Rolename { get; set; }
    }
}
