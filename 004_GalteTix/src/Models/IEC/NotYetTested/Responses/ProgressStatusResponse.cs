/*
 * Progress reply model: a response root's info element fills Info, and LoadFromXML forwards the
 * string to the base generic loader with this type argument.
 */
using System.Xml.Serialization;
using GalteTix.Models.IEC.NotYetTested.XmlBinding;

namespace GalteTix.Models.IEC.NotYetTested.Responses;

[XmlRoot(ElementName = "response")]
public class ProgressStatusResponse : AbstractIECResponse
{
    
    [XmlElement(ElementName = "info")]
    public Info Info { get; set; }
    
    public static ProgressStatusResponse LoadFromXML(string xmlStringContent)
    {
        return LoadFromXML<ProgressStatusResponse>(xmlStringContent);
    }
}
