/*
 * Model for attribute items, bound through public fields; inside this namespace the name Attribute
 * means this class, not System.Attribute.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding;

[XmlRoot(ElementName="attribute")]
public class Attribute
{ 

    [XmlElement(ElementName="value")] 
    public Value Value;

    [XmlElement(ElementName="name")] 
    public string Name;

    /// <summary>
    /// Read as a boolean, so text other than true, false, 1 or 0 makes deserialization fail.
    /// </summary>
    [XmlElement(ElementName="multivalue")] 
    public bool Multivalue;
    
    [XmlAttribute(AttributeName="maxlength")]
    public int Maxlength;
    
    [XmlText]
    public string Text;

    [XmlElement(ElementName="defaultvalue")]
    public string Defaultvalue;

    [XmlElement(ElementName="range")]
    public string Range;
}
