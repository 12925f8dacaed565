/*
 * Wraps a state graph reply. Data and options are both read as LifecycleData, so only their
 * objects, policies and confirmation flag members are mapped, and these sit next to a Status
 * object.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class GetStateGraphResponse
    {
        [JsonPropertyName("data")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public LifecycleData Data { get; set; }

        [JsonPropertyName("options")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public LifecycleData Options { get; set; }

        [JsonPropertyName("status")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Status Status { get; set; }
    }
}
