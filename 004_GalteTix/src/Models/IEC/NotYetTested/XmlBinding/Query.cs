/*
 * Query block with one param child, a name element and a predefined attribute; each is omitted
 * from output when null.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding;

[XmlRoot(ElementName="query")]
public class Query
{
    [XmlElement(ElementName="param")] 
    public Param Param { get; set; }
    
    [XmlElement(ElementName="name")]
    public string Name { get; set; }
    
    [XmlAttribute(AttributeName="predefined")]
    public string Predefined { get; set; }
}
