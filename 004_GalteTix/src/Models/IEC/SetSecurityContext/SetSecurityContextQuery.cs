/*
 * Describes the setsecuritycontext command as XML: a command root element with the shared query
 * attributes, plus the security context and compatibility options, ready for ToXML.
 */
using System;
using System.Xml.Serialization;
using GalteTix.Models.HTTP.Compass;

namespace GalteTix.Models.IEC.SetSecurityContext
{
    [XmlRoot(ElementName = "command")]
    public class SetSecurityContextQuery : AbstractIECQuery
    {
        /// <summary>
        /// XmlSerializer does not write attributes left null, so only the options that are set
        /// appear in the command.
        /// </summary>
        [XmlAttribute(AttributeName = "securitycontext")]
        public string SecurityContext { get; set; }

        [XmlAttribute(AttributeName = "disableiecupscompatibilitycheck")]
        public string DisableIecUpsCompatibilityCheck { get; set; }

        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }

        [XmlAttribute(AttributeName = "clientcompatibilityversion")]
        public string ClientCompatibilityVersion { get; set; }

        [XmlAttribute(AttributeName = "clientfeaturelistversion")]
        public string ClientFeatureListVersion { get; set; }

        [XmlAttribute(AttributeName = "compatibilityoncloud")]
        public string CompatibilityOnCloud { get; set; }

        /// <summary>
        /// Sent as the text "true" by default. Both defaults can be overridden before ToXML is
        /// called.
        /// </summary>
        [XmlAttribute(AttributeName = "dorulelist")]
        public string DoRuleList { get; set; } = "true";

        [XmlAttribute(AttributeName = "getsupportedprotocol")]
        public string GetSupportedProtocol { get; set; } = "true";

        public SetSecurityContextQuery()
        {
            this.Cname = "setsecuritycontext";
        }
    }
}
