using System.Xml.Serialization;
using GalteTix.Models.IEC.NotYetTested.XmlBinding;

namespace GalteTix.Models.IEC.NotYetTested.Responses;

/// <summary>
/// No XmlRoot here, so the serializer expects a root named after the class, not "response".
/// </summary>
public class ProgressStatusResponse : AbstractIECResponse
{
    
    [XmlElement(ElementName = "info")]
    public Info Info { get; set; }
    
    /// <summary>
    /// Parses a progress status reply through the inherited generic loader.
    /// </summary>
    public static ProgressStatusResponse LoadFromXML(string xmlStringContent)
    {
        return LoadFromXML<ProgressStatusResponse>(xmlStringContent);
    }
}
