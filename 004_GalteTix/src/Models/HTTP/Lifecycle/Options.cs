/*
 * Maps an options object whose status and type keys carry the ds6w: prefix, plus a list of icon
 * strings. The prefixed names come from the attributes because a C# identifier cannot hold a
 * colon.
 */
using System.Text.Json.Serialization;
using System.Collections.Generic;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class Options
    {
        [JsonPropertyName("ds6w:status")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Ds6WStatus { get; set; }

        [JsonPropertyName("icons")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<string> Icons { get; set; }

        [JsonPropertyName("ds6w:type")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Ds6WType { get; set; }
    }
}
