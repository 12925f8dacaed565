using NLog;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CadObjectDetails
{
    /// <summary>
    /// This query gets detailed information about one or more known cadobject
    /// </summary>
    [XmlRoot(ElementName = "command")]
    public class GetCadObjectDetailQuery : AbstractIECQuery
    {
        /// <summary>
        /// A collection of references to the CAD objects
        /// </summary>
        [XmlArray("cadobjectlist"), XmlArrayItem("cadobject")]
        public List<CadObjectReference> Cadobjectlist { get; set; } = new List<CadObjectReference>();

        /// <summary>
        /// A collection of all relationships the object(s) have
        /// </summary>
        [XmlArray("relationshiplist"), XmlArrayItem("relationship")]
        public List<Relationship> Relationshiplist { get; set; } = new List<Relationship>();

        /// <summary>
        /// The base class is expected to serialize Cname as the command name; "cadobjdetails"
        /// selects the detail lookup.
        /// </summary>
        public GetCadObjectDetailQuery()
        {
            // Set in the constructor so every new query carries the command name without the
            // caller setting it.
            Cname = "cadobjdetails";
        }
    }
}
