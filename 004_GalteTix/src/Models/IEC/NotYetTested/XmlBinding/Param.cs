/*
 * One named parameter: the name attribute plus the element's own text content.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding;

[XmlRoot(ElementName="param")]
public class Param
{

    [XmlAttribute(AttributeName="name")]
    public string Name { get; set; }
    
    [XmlText]
    public string Text { get; set; }
}
