/*
 * Builds the "command" root sent for a check-in. Cname is fixed by the constructor, and the
 * version, settings and synchronous attributes carry defaults unless callers change them. The
 * lists and Structure are created up front, so their wrapper elements are written even when empty.
 * Callers fill Cadobjectlist, Relationshiplist and the Structure's family and active lists before
 * serializing.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CheckIn
{
    [XmlRoot(ElementName = "command")]
    public class CheckInQuery : AbstractIECQuery
	{
		[XmlArray(ElementName = "relationshiplist")]
		[XmlArrayItem(ElementName = "relationship")]
		public List<Relationship> Relationshiplist { get; set; } = new List<Relationship>();

		/// <summary>
		/// These option attributes start null and are omitted from the output until a caller
		/// assigns a string.
		/// </summary>
		[XmlAttribute(AttributeName = "deletefiles")]
		public string Deletefiles { get; set; }
		[XmlAttribute(AttributeName = "releaselock")]
		public string Releaselock { get; set; }
		[XmlAttribute(AttributeName = "focusbrowser")]
		public string Focusbrowser { get; set; }
		[XmlAttribute(AttributeName = "createversion")]
		public string Createversion { get; set; }
		[XmlAttribute(AttributeName = "overwriteobject")]
		public string Overwriteobject { get; set; }
		[XmlAttribute(AttributeName = "backgroundcheckin")]
		public string Backgroundcheckin { get; set; }

		[XmlArray(ElementName = "cadobjectlist")]
		[XmlArrayItem(ElementName = "cadobject")]
		public List<CadObject> Cadobjectlist { get; set; } = new List<CadObject>();

		/// <summary>
		/// Reuses CadObject under a separate "commonattributes" wrapper, whose items are also named
		/// "cadobject".
		/// </summary>
		[XmlArray(ElementName = "commonattributes")]
		[XmlArrayItem(ElementName = "cadobject")]
		public List<CadObject> Commonattributes { get; set; } = new List<CadObject>();

		/// <summary>
		/// Default strings are written as given; assigning null removes the attribute from the
		/// output.
		/// </summary>
		[XmlAttribute(AttributeName = "version")]
		public string Version { get; set; } = "15.0";
		[XmlAttribute(AttributeName = "settings")]
		public string Settings { get; set; } = "updateRelationship=true";
		[XmlAttribute(AttributeName = "synchronous")]
		public string Synchronous { get; set; } = "true";

		/// <summary>
		/// Always present in the output, since it is created here with two empty lists.
		/// </summary>
		[XmlElement(ElementName = "structure")]
		public Structure Structure { get; set; } = new Structure();

		public CheckInQuery()
		{
			Cname = "checkinEx";
		}
	}
}
