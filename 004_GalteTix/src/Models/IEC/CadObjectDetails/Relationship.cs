using System.Xml.Serialization;

namespace GalteTix.Models.IEC.CadObjectDetails
{

    /// <summary>
    /// Describes a relationship, here described by it's RelID and parent node CAD object (by PHID)
    /// </summary>
    [XmlRoot(ElementName = "relationship")]
    public class Relationship
    {
        /*
        <relationship ceStamp=" xsStamp=" rid="10555b1efacfd" phid="11bdac73b57ae" reluuid="c7cbaea82df1aea1" cadrelationship="" topnode="true"/>
        */

        [XmlAttribute(AttributeName = "ceStamp")]
        public string CeStamp { get; set; }

        /// <summary>
        /// Matched by RelationshipReference.Rid inside cadobject references.
        /// </summary>
        [XmlAttribute(AttributeName = "rid")]
        public string Rid { get; set; }

        /// <summary>
        /// PHID of the parent CAD object, per the class summary.
        /// </summary>
        [XmlAttribute(AttributeName = "phid")]
        public string Phid { get; set; }

        /// <summary>
        /// Kept apart from Rid; both are held as text.
        /// </summary>
        [XmlAttribute(AttributeName = "reluuid")]
        public string Reluuid { get; set; }

        /// <summary>
        /// The sample above shows this empty, so expect an empty string as well as null.
        /// </summary>
        [XmlAttribute(AttributeName = "cadrelationship")]
        public string Cadrelationship { get; set; }


        /// <summary>
        /// String flag, "true" in the sample; compare as text.
        /// </summary>
        [XmlAttribute(AttributeName = "topnode")]
        public string Topnode { get; set; }
    }
}
