/*
 * Property element with name and type attributes, its text content bound to Text.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding;

[XmlRoot(ElementName="property")]
public class Property
{
    [XmlAttribute(AttributeName="name")]
    public string Name { get; set; }
    
    [XmlText]
    public string Text { get; set; }
    
    [XmlAttribute(AttributeName="type")]
    public string Type { get; set; }
}
