/*
 * Identifies the item at the head of a Graph by its vid and code strings; a null value is skipped
 * when serialized.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class Item
    {
        [JsonPropertyName("vid")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Vid { get; set; }

        [JsonPropertyName("code")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Code { get; set; }
    }
}
