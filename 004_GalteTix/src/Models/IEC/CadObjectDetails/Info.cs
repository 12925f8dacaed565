using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CadObjectDetails
{

    /// <summary>
    /// Wraps a list of <see cref="CadObject"/> and <see cref="Relationship"/> each
    /// </summary>
    [XmlRoot(ElementName = "info")]
    public class Info
    {
        /// <summary>
        /// A reason as string, empty reasons are representing success, non empty reasons possible errors.
        /// </summary>
        [XmlElement(ElementName = "reason")]
        public string Reason;

        /// <summary>
        /// A collection of all cadobjects that are referenced
        /// </summary>
        [XmlArray("cadobjectlist"), XmlArrayItem("cadobject")]
        public List<CadObject> Cadobjectlist { get; set; }

        /// <summary>
        /// A collection of all relationships of /any/ of the <see cref="CadObject"/> in the Cadobjectlist.
        /// </summary>
        [XmlArray("relationshiplist"), XmlArrayItem("relationship")]
        public List<Relationship> RelationshipList { get; set; }


    }
}
