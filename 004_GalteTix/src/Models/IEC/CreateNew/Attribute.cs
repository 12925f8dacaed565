/*
 * Same binding as the checkout attribute, but a name or a value can arrive either as a child
 * element or as an XML attribute; each form fills its own member and neither is copied into the
 * other.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CreateNew
{
    [XmlRoot(ElementName = "attribute")]
    public class Attribute
    {
        /// <summary>
        /// The nested Value can itself hold attribute children, so the structure can recurse.
        /// </summary>
        [XmlElement(ElementName = "value")]
        public Value Value;

        [XmlElement(ElementName = "name")]
        public string Name;

        [XmlAttribute(AttributeName = "name")]
        public string NameAttr;

        [XmlAttribute(AttributeName = "value")]
        public string ValueAttr { get; set; }

        [XmlElement(ElementName = "multivalue")]
        public bool Multivalue;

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
