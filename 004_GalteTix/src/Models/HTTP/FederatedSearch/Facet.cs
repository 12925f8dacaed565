/*
 * Maps one facet of a search reply, read from the facets array of FederatedSearchResponse; every
 * property is nullable and is skipped on write while null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.FederatedSearch
{
    public class Facet
    {
        [JsonPropertyName("sixw")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Sixw { get; set; }

        [JsonPropertyName("type")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Type { get; set; }

        [JsonPropertyName("field")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Field { get; set; }

        /// <summary>
        /// Typed as object because its JSON shape is not fixed here; reading stores it as a
        /// JsonElement for callers to inspect.
        /// </summary>
        [JsonPropertyName("object")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public object Object { get; set; }

        [JsonPropertyName("sources")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<string> Sources { get; set; }

        /// <summary>
        /// Null when the reply has no count; a count of zero is still written, since only null is
        /// the default of long?.
        /// </summary>
        [JsonPropertyName("count")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? Count { get; set; }
    }
}
