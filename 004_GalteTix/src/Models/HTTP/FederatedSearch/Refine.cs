/*
 * Groups refine filters under the literal key ds6w:what/ds6w:type, which is a single JSON name,
 * not a path.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.FederatedSearch
{
    public class Refine
    {
        [JsonPropertyName("ds6w:what/ds6w:type")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Ds6WWhatDs6WType> Ds6WWhatDs6WType { get; set; }
    }
}
