/*
 * Same text handling as the createnew value: content is kept in ContentText, written inside a
 * CDATA section, and read from the first text node only.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Dassault.Systemes.FrameworkExtensions.Collection;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding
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
                XmlCDataSection cdata = new XmlDocument().CreateCDataSection(ContentText);
                return new XmlNode[] { cdata };
            }
            set
            {
                // A null node array yields an empty string rather than null.
                ContentText = value?.GetOrNull(0) == null ? string.Empty : value[0].Value;
            }
        }
    }
}
