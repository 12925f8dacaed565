/*
 * Search command model: the constructor presets Cname, Criteria becomes the criteria child
 * element, and Previewmode becomes an attribute that is left out while null.
 */
using System.Xml.Serialization;
using GalteTix.Models.IEC.NotYetTested.XmlBinding;

namespace GalteTix.Models.IEC.NotYetTested.Queries;

[XmlRoot(ElementName="command")]
public class SearchQuery : AbstractIECQuery
{
    public SearchQuery()
    {
        Cname = "search";
    }

   
    [XmlElement(ElementName="criteria")]
    public Criteria Criteria { get; set; }
    
    [XmlAttribute(AttributeName="previewmode")]
    public string Previewmode { get; set; }
}
