/*
 * Binds a <value> element whose text lives in ContentText and is written back wrapped in CDATA,
 * beside optional nested attribute children.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Dassault.Systemes.FrameworkExtensions.Collection;

namespace GalteTix.Models.IEC.CreateNew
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
            get
            {
                // CDATA lets characters like < and & pass unescaped.
                XmlCDataSection cdata = new XmlDocument().CreateCDataSection(ContentText);
                return new XmlNode[] { cdata };
            }
            set
            {
                // A null node array gives ""; otherwise only the first node's text is kept.
                ContentText = value?.GetOrNull(0) == null ? string.Empty : value[0].Value;
            }
        }
    }
}
