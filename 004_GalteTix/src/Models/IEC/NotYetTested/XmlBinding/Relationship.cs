/*
 * Binds a <relationship> with only its ids, the cadrelationship and topnode values, all as
 * strings, plus any number of attribute children placed directly inside it without a wrapper.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding
{
    [XmlRoot(ElementName = "relationship")]
    public class Relationship
    {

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

        [XmlElement(ElementName = "attribute")]
        public List<Attribute> Attribute { get; set; }
    }
}
