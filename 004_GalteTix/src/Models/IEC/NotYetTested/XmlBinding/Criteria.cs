/*
 * Search criteria block carried by the search command, mixing attribute flags with child elements;
 * null members are left out when written.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding;

[XmlRoot(ElementName="criteria")]
public class Criteria
{ 

    [XmlAttribute(AttributeName="action")]
    public string Action { get; set; }
    
    [XmlElement(ElementName="advanced")] 
    public Advanced Advanced { get; set; }
    
    [XmlElement(ElementName="cadtype")]
    public string Cadtype { get; set; }
    
    /// <summary>
    /// A text attribute, written verbatim; no boolean conversion happens.
    /// </summary>
    [XmlAttribute(AttributeName="casesensitive")]
    public string Casesensitive { get; set; }
    
    [XmlAttribute(AttributeName="description")]
    public string Description { get; set; }
    
    [XmlElement(ElementName="name")]
    public string Name { get; set; }
    
    /// <summary>
    /// Paging settings, the same Output type the lock command uses.
    /// </summary>
    [XmlElement(ElementName="output")] 
    public Output Output { get; set; }
    
    [XmlElement(ElementName="owner")]
    public string Owner { get; set; }
    
    [XmlAttribute(AttributeName="processallversion")]
    public string Processallversion { get; set; }
    
    [XmlElement(ElementName="query")] 
    public Query Query { get; set; }
    
    [XmlElement(ElementName="revision")]
    public string Revision { get; set; }
    
    [XmlElement(ElementName="type")]
    public string Type { get; set; }
    
    /// <summary>
    /// The name attribute, separate from the name child element bound to Name; both may be written
    /// together.
    /// </summary>
    [XmlAttribute(AttributeName="name")]
    public string NameAttr { get; set; }
}
