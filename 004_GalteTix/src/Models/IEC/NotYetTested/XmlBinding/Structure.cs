/*
 * Binds a <structure> with two wrapped cadobject lists, family and active, both created empty so
 * neither is null after construction.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding
{
    [XmlRoot(ElementName = "structure")]
    public class Structure
    {
        [XmlArray(ElementName = "family")]
        [XmlArrayItem(ElementName = "cadobject")]
        public List<CadObjectReference> Family { get; set; } = new List<CadObjectReference>();

        [XmlArray(ElementName = "active")]
        [XmlArrayItem(ElementName = "cadobject")]
        public List<CadObjectReference> Active { get; set; } = new List<CadObjectReference>();
    }
}
