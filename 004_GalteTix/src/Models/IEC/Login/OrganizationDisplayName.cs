/*
 * Pairs an organization's internal name with its display name, both read from XML attributes of
 * one list item in the login info.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.Login
{
    [XmlRoot(ElementName = "organizationdisplayname")]
    public class OrganizationDisplayName
    {
        [XmlAttribute(AttributeName = "displayname")]
        public string DisplayName;
        [XmlAttribute(AttributeName = "organizationname")]
        public string OrganizationName;
    }
}
