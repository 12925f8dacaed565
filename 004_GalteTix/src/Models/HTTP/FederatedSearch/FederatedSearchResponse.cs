/*
 * Top-level shape of a search reply: the infos block, the list of results that each hold
 * attributes, and the facets list; any of the three is null when it is absent from the JSON.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.FederatedSearch
{
    public class FederatedSearchResponse
    {
        [JsonPropertyName("infos")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Infos Infos { get; set; }

        [JsonPropertyName("results")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Result> Results { get; set; }

        [JsonPropertyName("facets")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Facet> Facets { get; set; }
    }
}
