/*
 * Binds a <table> element: its text content plus an issystem flag parsed as an XML boolean.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding
{
    [XmlRoot(ElementName = "table")]
    public class Table
    {
        [XmlAttribute(AttributeName = "issystem")]
        public bool Issystem { get; set; }

        [XmlText]
        public string Text { get; set; }
    }
}
