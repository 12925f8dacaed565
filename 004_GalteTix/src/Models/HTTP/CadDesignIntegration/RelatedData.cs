/*
 * Reads a list of related CAD links, each pairing a link type and stamp with a referenced object.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.CadDesignIntegration
{
    public class RelatedData
    {
        /// <summary>
        /// The JSON key is "member" while the property is Members; a missing key leaves it null,
        /// not empty.
        /// </summary>
        [JsonPropertyName("member")]
        public List<RelatedDataMember> Members { get; set; }
    }

    public class RelatedDataMember
    {
        [JsonPropertyName("cadlinktype")]
        public string CadLinkType { get; set; }

        [JsonPropertyName("referencedObject")]
        public RelatedDataReferencedObject ReferencedObject { get; set; }

        [JsonPropertyName("cestamp")]
        public string Cestamp { get; set; }
    }
}
