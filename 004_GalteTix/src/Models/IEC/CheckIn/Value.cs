/*
 * Maps a value element whose text is written as a CDATA section and read back into ContentText.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Dassault.Systemes.FrameworkExtensions.Collection;

namespace GalteTix.Models.IEC.CheckIn
{
    [XmlRoot(ElementName = "value")]
    public class Value
	{
		[XmlElement(ElementName = "attribute")]
		public List<Attribute> Attribute { get; set; }
		
		[XmlAttribute(AttributeName = "type")]
		public string Type { get; set; }
		
		[XmlIgnore]
		public string ContentText { get; set; }
		
		[XmlText]
		public XmlNode[] Text
		{ 
			// Each read builds a fresh XmlDocument only to create the CDATA node, so serialization
			// outputs ContentText as CDATA.
			get
			{
				var xmlDocument = new XmlDocument();
				return new XmlNode[]
				{
					xmlDocument.CreateCDataSection(ContentText)
				};
			}
			// If no first node is supplied, ContentText becomes empty. When several text nodes
			// arrive, only the first one's value is kept.
			set
			{
				ContentText = value?.GetOrNull(0) == null ? string.Empty : value[0].Value;
			}
		}
	}
}
