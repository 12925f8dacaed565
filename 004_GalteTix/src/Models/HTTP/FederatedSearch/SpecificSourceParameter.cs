/*
 * Nests SpecificSourceParameter3Dspace under the 3dspace key of the query's
 * specific_source_parameter.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.FederatedSearch
{
    public class SpecificSourceParameter
    {
        [JsonPropertyName("3dspace")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public SpecificSourceParameter3Dspace Space { get; set; }
    }
}
