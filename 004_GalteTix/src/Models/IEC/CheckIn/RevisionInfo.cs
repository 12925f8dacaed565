/*
 * Holds one revisioninfo item of a cadobject's revisioninfolist. All nine attributes are plain
 * strings stored exactly as received, with no parsing. Any attribute missing from the XML stays
 * null and is omitted again when written.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CheckIn
{
    [XmlRoot(ElementName = "revisioninfo")]
    public class RevisionInfo
	{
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
