/*
 * Binds a <revisioninfo> element describing an object's revision, version, lock and access state.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding
{
    [XmlRoot(ElementName = "revisioninfo")]
    public class RevisionInfo
    {

        /// <summary>
        /// Every member is a string attribute, so version numbers, lock status and access flags are
        /// not parsed or checked, and an absent attribute leaves the member null.
        /// </summary>
        [XmlAttribute(AttributeName = "currentversion")]
        public string Currentversion { get; set; }

        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "lockedby")]
        public string Lockedby { get; set; }

        [XmlAttribute(AttributeName = "lockstatus")]
        public string Lockstatus { get; set; }

        [XmlAttribute(AttributeName = "nextversion")]
        public string Nextversion { get; set; }

        [XmlAttribute(AttributeName = "overwriteaccess")]
        public string Overwriteaccess { get; set; }

        [XmlAttribute(AttributeName = "revision")]
        public string Revision { get; set; }

        [XmlAttribute(AttributeName = "revisionaccess")]
        public string Revisionaccess { get; set; }

        [XmlAttribute(AttributeName = "versionaccess")]
        public string Versionaccess { get; set; }
    }
}
