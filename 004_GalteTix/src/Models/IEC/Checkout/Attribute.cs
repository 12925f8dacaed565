/*
 * Binds one <attribute> element of a checkout message for XmlSerializer, mixing child elements, a
 * maxlength attribute and the element's own text, which lands in Text.
 */
using System;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.Checkout
{
    [XmlRoot(ElementName = "attribute")]
    public class Attribute
    {
        [XmlElement(ElementName = "value")]
        public Value Value;

        [XmlElement(ElementName = "name")]
        public string Name;

        [XmlElement(ElementName = "multivalue")]
        public bool Multivalue;

        /// <summary>
        /// An absent maxlength leaves 0, and non-numeric text makes deserialization fail.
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
