/*
 * Holds three date-format strings from a datesettings element exactly as received; nothing here
 * parses or applies them.
 */
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding;

[XmlRoot(ElementName="datesettings")]
public class DateSettings
{ 
    [XmlElement(ElementName="bpsdisplayformat")]
    public string Bpsdisplayformat { get; set; }
    
    [XmlElement(ElementName="inputdateformat")]
    public string Inputdateformat { get; set; }
    
    [XmlElement(ElementName="outputdateformat")]
    public string Outputdateformat { get; set; }
}
