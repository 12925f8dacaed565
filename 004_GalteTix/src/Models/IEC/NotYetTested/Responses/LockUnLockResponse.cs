/*
 * Maps a response root whose info child fills Info; LoadFromXML passes the string to the inherited
 * generic loader, typed as this class.
 */
using System.Xml.Serialization;
using GalteTix.Models.IEC.NotYetTested.XmlBinding;

namespace GalteTix.Models.IEC.NotYetTested.Responses;

[XmlRoot(ElementName="response")]
public class LockUnLockResponse : AbstractIECResponse
{
    
    [XmlElement(ElementName = "info")]
    public Info Info { get; set; }
    
    public static LockUnLockResponse LoadFromXML(string xmlStringContent)
    {
        return LoadFromXML<LockUnLockResponse>(xmlStringContent);
    }
}
