/*
 * Paging options: limit and pagesize stay strings, pagination is always written as a bool
 * attribute that is false unless set, and table is an optional child.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding;

[XmlRoot(ElementName="output")]
public class Output
{ 

    [XmlAttribute(AttributeName="limit")]
    public string Limit { get; set; }
    
    [XmlAttribute(AttributeName="pagesize")]
    public string Pagesize { get; set; }
    
    [XmlAttribute(AttributeName="pagination")]
    public bool Pagination { get; set; }

    [XmlElement(ElementName="table")] 
    public Table Table { get; set; }
}
