/*
 * Binds the info block of a login reply: a reason, the security contexts offered, display-name
 * lists for roles, projects and organizations, security notices and a country list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.Login
{
    [XmlRoot(ElementName = "info")]
    public class Info
    {
        [XmlElement(ElementName = "reason")]
        public string Reason;

        /// <summary>
        /// LoginResponse.GetSelectedUserSecurityContext reads this list and returns the first entry
        /// whose isdefault parses as true.
        /// </summary>
        [XmlArray(ElementName = "securitycontextlist")]
        [XmlArrayItem(ElementName = "securitycontext")]
        public List<SecurityContext> SecurityContext { get; set; }

        [XmlArray(ElementName = "roledisplaynamelist")]
        [XmlArrayItem(ElementName = "roledisplayname")]
        public List<RoleDisplayName> Roledisplaynamelist { get; set; }

        [XmlElement(ElementName = "securitymessage")]
        public string SecurityMessage { get; set; }

        [XmlElement(ElementName = "securityreminder")]
        public string SecurityReminder { get; set; }
        [XmlArray(ElementName = "projectdisplaynamelist")]
        [XmlArrayItem(ElementName = "projectdisplayname")]
        public List<ProjectDisplayName> ProjectDisplayNameList { get; set; }

        [XmlArray(ElementName = "organizationdisplaynamelist")]
        [XmlArrayItem(ElementName = "organizationdisplayname")]
        public List<OrganizationDisplayName> OrganizationDisplayNameList { get; set; }

        /// <summary>
        /// Items are typed object, so their content is not bound to any model class.
        /// </summary>
        [XmlArray(ElementName = "countrylist")]
        [XmlArrayItem(ElementName = "country")]
        public List<object> CountryList { get; set; }
    }
}
