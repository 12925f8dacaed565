/*
 * Holds one intent from a lifecycle or duplication result: an operation string and its nls text,
 * each left out on write when null.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class Intent
    {
        [JsonPropertyName("operation")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Operation { get; set; }

        [JsonPropertyName("nls")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Nls { get; set; }
    }
}
