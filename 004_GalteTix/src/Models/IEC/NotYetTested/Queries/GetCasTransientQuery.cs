/*
 * Command model under a command root; the constructor presets the inherited Cname, and loglevel
 * and serviceurl carry defaults, so they are written even when untouched.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.Queries;

[XmlRoot(ElementName="command")]
public class GetCasTransientQuery : AbstractIECQuery
{
    public GetCasTransientQuery()
    {
        Cname = "getcastransientinfo";
    }

    /// <summary>
    /// When left null, no addn attribute is written.
    /// </summary>
    [XmlAttribute(AttributeName="addn")]
    public string Addn { get; set; } // Mandatory field
    
    [XmlElement(ElementName="serviceurl")]
    public string Serviceurl { get; set; } = string.Empty;
    
    
    [XmlAttribute(AttributeName="loglevel")]
    public int Loglevel { get; set; } = 4;
    
}
