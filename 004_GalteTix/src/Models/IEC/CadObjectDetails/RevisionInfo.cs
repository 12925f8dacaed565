/*
 * Maps one revisioninfo element of a CAD object's revisioninfolist through XmlSerializer, binding
 * each XML attribute by name to a string property. Lock status and access values are not
 * converted, so callers compare the raw text. An absent attribute leaves its property null, and
 * attributes without a property, such as index, are skipped.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CadObjectDetails
{
    /// <summary>
    /// The XmlRoot name applies only when this type is the root; inside CadObject the XmlArrayItem
    /// name is used.
    /// </summary>
    [XmlRoot(ElementName = "revisioninfo")]
    public class RevisionInfo
    {
        [XmlAttribute(AttributeName = "associatedcatitle")]
        public string Associatedcatitle { get; set; }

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

        [XmlAttribute(AttributeName = "copyaccess")]
        public string Copyaccess { get; set; }
    }
}
