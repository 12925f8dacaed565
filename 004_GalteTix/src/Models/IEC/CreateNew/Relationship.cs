/*
 * Binds a <relationship> element that links cadobjects in a createnew exchange; every XML
 * attribute, including flags such as topnode and mustinstructure, is kept as a raw string and not
 * parsed.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CreateNew
{
    [XmlRoot(ElementName = "relationship")]
    public class Relationship
    {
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
        /// No wrapper here: &lt;attribute&gt; children sit directly inside &lt;relationship&gt;.
        /// </summary>
        [XmlElement(ElementName = "attribute")]
        public List<Attribute> Attribute { get; set; }

        [XmlAttribute(AttributeName = "action")]
        public string Action { get; set; }

        [XmlAttribute(AttributeName = "childdocid")]
        public string Childdocid { get; set; }

        [XmlAttribute(AttributeName = "modificationstatus")]
        public string Modificationstatus { get; set; }

        [XmlAttribute(AttributeName = "mustinstructure")]
        public string Mustinstructure { get; set; }

        [XmlAttribute(AttributeName = "mxid")]
        public string Mxid { get; set; }

        /// <summary>
        /// A new relationship writes selected="true" unless changed, and when incoming XML lacks
        /// the attribute the default stays, since the serializer sets only the attributes it finds.
        /// </summary>
        [XmlAttribute(AttributeName = "selected")]
        public string Selected { get; set; } = "true";

        [XmlAttribute(AttributeName = "treeorder")]
        public string Treeorder { get; set; }

        [XmlAttribute(AttributeName = "parentid")]
        public string Parentid { get; set; }
    }
}
