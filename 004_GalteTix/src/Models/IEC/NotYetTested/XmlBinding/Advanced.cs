/*
 * Advanced search block with one property child element and an operator attribute; both are left
 * out of output while null.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding;

[XmlRoot(ElementName="advanced")]
public class Advanced
{ 

    [XmlElement(ElementName="property")] 
    public Property Property { get; set; }

    [XmlAttribute(AttributeName="operator")]
    public string Operator { get; set; }
}
