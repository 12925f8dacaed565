/*
 * Holds one id and semantic pair from an AddRequest ancestor list; a null member is left out of
 * the JSON when serialized.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class Ancestor
    {
        [JsonPropertyName("id")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Id { get; set; }

        [JsonPropertyName("semantic")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Semantic { get; set; }
    }
}
