/*
 * Binds a <cadobject> element of a createnew exchange, with its identity held in XML attributes
 * and any number of <attribute> children, and converts it into the check-in model.
 */
using GalteTix.Models.IEC.CheckIn;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CreateNew
{
    [XmlRoot(ElementName = "cadobject")]
    public class CadObject
    {
        /// <summary>
        /// XmlElement on a list puts each &lt;attribute&gt; child directly under &lt;cadobject&gt;,
        /// with no wrapper element.
        /// </summary>
        [XmlElement(ElementName = "attribute")]
        public List<Attribute> Attribute { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        [XmlAttribute(AttributeName = "cadid")]
        public string Cadid { get; set; }

        [XmlAttribute(AttributeName = "title")]
        public string Title { get; set; }

        [XmlAttribute(AttributeName = "templatephid")]
        public string Templatephid { get; set; }

        [XmlAttribute(AttributeName = "bustype")]
        public string Bustype { get; set; }

        [XmlAttribute(AttributeName = "filename")]
        public string Filename { get; set; }

        [XmlAttribute(AttributeName = "cadorigin")]
        public string Cadorigin { get; set; }

        [XmlAttribute(AttributeName = "phid")]
        public string PhysicalId { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "busrevision")]
        public string Busrevision { get; set; }

        /// <summary>
        /// Copies only Cadid, Bustype, PhysicalId and Title; Name, Filename, Type, Templatephid,
        /// Busrevision and the attributes are not carried, Cadorigin is set to empty, and each call
        /// makes a fresh Guid, so two calls yield different Uuid values.
        /// </summary>
        public Models.IEC.CheckIn.CadObject convertToCheckInCadObject()
        {
            // Selected is a string flag: an object with no physical id (null or "") comes out
            // "true", while one with phid="abc" comes out "false".
            return new Models.IEC.CheckIn.CadObject
            {
                Cadid = this.Cadid,
                Bustype = this.Bustype,
                Phid = this.PhysicalId,
                TitleAttr = this.Title,
                Attribute = new List<GalteTix.Models.IEC.CheckIn.Attribute>(),
                Selected = string.IsNullOrEmpty(this.PhysicalId) ? "true" : "false",
                Targetrev = "",
                TypeAttr = "",
                Uuid = Guid.NewGuid().ToString(),
                Cadorigin = ""
            };
        }
    }
}
