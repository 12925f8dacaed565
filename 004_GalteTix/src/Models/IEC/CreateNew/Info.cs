/*
 * Holds the info block of a createnew reply: a reason text plus wrapped lists of cadobjects and
 * relationships, each list under its own container element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CreateNew
{
    [XmlRoot(ElementName = "info")]
    public class Info
    {
        [XmlElement(ElementName = "reason")]
        public string Reason;

        [XmlArray(ElementName = "cadobjectlist")]
        [XmlArrayItem(ElementName = "cadobject")]
        public List<CadObject> Cadobjectlist { get; set; }

        [XmlArray(ElementName = "relationshiplist")]
        [XmlArrayItem(ElementName = "relationship")]
        public List<Relationship> RelationshipList { get; set; }
    }
}
