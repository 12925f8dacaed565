/*
 * Builds the login command: a <command> root with Cname "loginEx" and three flags that default to
 * true and are written as "true" or "false" attributes.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.Login
{
    [XmlRoot(ElementName = "command")]
    public class LoginQuery
         : AbstractIECQuery
    {
        [XmlAttribute(AttributeName = "ssologin")]
        public bool Ssologin { get; set; } = true;

        [XmlAttribute(AttributeName = "unifiedlogin")]
        public bool Unifiedlogin { get; set; } = true;

        [XmlAttribute(AttributeName = "supportsecuritycontext")]
        public bool SupportSecurityContext { get; set; } = true;


        public LoginQuery()
        {
            Cname = "loginEx";
        }
    }
}
