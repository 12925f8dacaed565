/*
 * Maps one attribute XML element. Its name and value may arrive as child elements or as XML
 * attributes, and each form is kept in its own member.
 */
using System.Xml;
using System.Xml.Serialization;
using GalteTix.Models.IEC.Checkout;

namespace GalteTix.Models.IEC.CheckIn
{
    [XmlRoot(ElementName = "attribute")]
    public class Attribute
    {
        /// <summary>
        /// Value holds its own list of Attribute entries, so attributes can nest to any depth.
        /// </summary>
        [XmlElement(ElementName = "value")]
        public Value Value;
     
        [XmlElement(ElementName = "name")]
        public string Name;
        [XmlAttribute(AttributeName = "value")]
        public string ValueAttr { get; set; }
        [XmlAttribute(AttributeName = "name")]
        public string NameAttr;

        [XmlElement(ElementName = "multivalue")]
        public bool Multivalue;
        /// <summary>
        /// When maxlength is absent, this stays 0. A non-integer value makes deserialization fail.
        /// </summary>
        [XmlAttribute(AttributeName = "maxlength")]
        public int Maxlength;
        [XmlText]
        public string Text;
        [XmlElement(ElementName = "defaultvalue")]
        public string Defaultvalue;
        [XmlElement(ElementName = "range")]
        public string Range;
    }
}
