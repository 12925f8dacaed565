/*
 * Wraps an Expand under the key expand, nested inside SpecificSourceParameter3Dspace.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.FederatedSearch
{
    public class SearchInContext
    {
        [JsonPropertyName("expand")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Expand Expand { get; set; }
    }
}
