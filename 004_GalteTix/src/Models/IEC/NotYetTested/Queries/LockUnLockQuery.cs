/*
 * Lock/unlock command model: the constructor presets the inherited Cname, and callers add
 * cadobject entries, an optional output block and the focusbrowser flag.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using GalteTix.Models.IEC.NotYetTested.XmlBinding;

namespace GalteTix.Models.IEC.NotYetTested.Queries;

[XmlRoot(ElementName = "command")]
public class LockUnLockQuery : AbstractIECQuery
{
    public LockUnLockQuery()
    {
        Cname = "lockunlockEx";
    }

    [XmlAttribute(AttributeName="focusbrowser")]
    public bool Focusbrowser { get; set; }
    
    [XmlElement(ElementName="output")]
    public Output Output { get; set; }
    
    /// <summary>
    /// This is a plain list, so entries sit directly under cadobjectlist with no successlist or
    /// failurelist wrappers.
    /// </summary>
    [XmlArray(ElementName = "cadobjectlist")]
    [XmlArrayItem(ElementName = "cadobject")]
    public List<CadObject> Cadobjectlist { get; set; } = new List<CadObject>();
}
