/*
 * Pairs a project name with its display name; with no XmlRoot, its element name comes from the
 * list in the login info.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.Login
{
    public class ProjectDisplayName
    {
        [XmlAttribute(AttributeName = "displayname")]
        public string DisplayName { get; set; }

        [XmlAttribute(AttributeName = "projectname")]
        public string ProjectName;
    }
}
