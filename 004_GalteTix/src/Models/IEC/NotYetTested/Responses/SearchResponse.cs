/*
 * Search reply model: info under the response root fills Info, and LoadFromXML delegates to the
 * inherited generic loader for this type.
 */
using System.Xml.Serialization;
using GalteTix.Models.IEC.NotYetTested.XmlBinding;

namespace GalteTix.Models.IEC.NotYetTested.Responses;

[XmlRoot(ElementName="response")]
public class SearchResponse : AbstractIECResponse
{
    [XmlElement(ElementName = "info")]
    public Info Info { get; set; }
    
    public static SearchResponse LoadFromXML(string xmlStringContent)
    {
        return LoadFromXML<SearchResponse>(xmlStringContent);
    }
}
