/*
 * Maps a relationship element for check-in lists: mostly string attributes plus directly nested
 * attribute elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CheckIn
{
    [XmlRoot(ElementName = "relationship")]
    public class Relationship
	{
		[XmlAttribute(AttributeName = "action")]
		public string Action { get; set; }
		[XmlAttribute(AttributeName = "ceStamp")]
		public string CeStamp { get; set; }
		[XmlAttribute(AttributeName = "rid")]
		public string Rid { get; set; }
		[XmlAttribute(AttributeName = "phid")]
		public string Phid { get; set; }
		[XmlAttribute(AttributeName = "reluuid")]
		public string Reluuid { get; set; }
		[XmlAttribute(AttributeName = "cadrelationship")]
		public string Cadrelationship { get; set; }
		[XmlAttribute(AttributeName = "topnode")]
		public string Topnode { get; set; }
		/// <summary>
		/// Repeated attribute elements sit directly under relationship, with no wrapper, and the
		/// list stays null unless assigned.
		/// </summary>
		[XmlElement(ElementName = "attribute")]
		public List<Attribute> Attribute { get; set; }
		[XmlAttribute(AttributeName = "childdocid")]
		public string Childdocid { get; set; }
		[XmlAttribute(AttributeName = "modificationstatus")]
		public string Modificationstatus { get; set; }
		[XmlAttribute(AttributeName = "mustinstructure")]
		public string Mustinstructure { get; set; }
		[XmlAttribute(AttributeName = "mxid")]
		public string Mxid { get; set; }
		/// <summary>
		/// The default comes from the initializer, which also runs when reading. A relationship
		/// element without "selected" therefore still reads as "true", and every new instance
		/// writes selected="true" until changed.
		/// </summary>
		[XmlAttribute(AttributeName = "selected")]
		public string Selected { get; set; } = "true";
		[XmlAttribute(AttributeName = "treeorder")]
		public string Treeorder { get; set; }
		[XmlAttribute(AttributeName = "parentid")]
		public string Parentid { get; set; }
	}
}
