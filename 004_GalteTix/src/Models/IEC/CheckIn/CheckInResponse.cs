/*
 * Reads a check-in reply from a "response" root: four attributes and an optional info element
 * holding returned cadobjects, relationships and a reason string.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CheckIn
{
    [XmlRoot(ElementName = "response")]
    public class CheckInResponse : AbstractIECResponse
	{
		/// <summary>
		/// Bool attributes are parsed as XML booleans, so "true", "false", "1" and "0" are accepted
		/// and any other text makes deserialization fail. An absent attribute leaves false.
		/// </summary>
		[XmlAttribute(AttributeName = "backgroundcheckin")]
		public bool Backgroundcheckin { get; set; }

		[XmlAttribute(AttributeName = "checkincomment")]
		public string Checkincomment { get; set; }

		[XmlAttribute(AttributeName = "deletefiles")]
		public bool Deletefiles { get; set; }

		[XmlAttribute(AttributeName = "ebomsynchoncheckin")]
		public bool Ebomsynchoncheckin { get; set; }

		/// <summary>
		/// Null when the reply has no info element.
		/// </summary>
		[XmlElement(ElementName = "info")]
		public Info Info { get; set; }

		public static CheckInResponse LoadFromXML(string xmlStringContent)
		{
			return LoadFromXML<CheckInResponse>(xmlStringContent);
		}
	}

    [XmlRoot(ElementName = "info")]
    public class Info
	{
		/// <summary>
		/// No initializers here, so both lists are null when their wrappers are absent. Callers
		/// must check for null before iterating.
		/// </summary>
		[XmlArray(ElementName = "cadobjectlist")]
		[XmlArrayItem(ElementName = "cadobject")]
		public List<CadObject> Cadobjectlist { get; set; }

		[XmlArray(ElementName = "relationshiplist")]
		[XmlArrayItem(ElementName = "relationship")]
		public List<Relationship> RelationshipList { get; set; }

		/// <summary>
		/// A public field rather than a property; XmlSerializer binds public fields the same way.
		/// </summary>
		[XmlElement(ElementName = "reason")]
		public string Reason;
	}
}
