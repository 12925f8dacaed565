/*
 * Pairs a policy name with its MaturityGraph of states and transitions; both are left out of the
 * JSON on write when null.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class Policy
    {
        [JsonPropertyName("maturityGraph")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public MaturityGraph MaturityGraph { get; set; }

        [JsonPropertyName("name")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Name { get; set; }
    }
}
