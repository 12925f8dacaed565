/*
 * Points at another object through four strings, id, relative path, source and type; each is left
 * out of the written JSON when null, so a partly filled reference serializes only the keys that
 * were set.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.DerivedOutput
{
    public class ReferencedObject
    {
        [JsonPropertyName("id")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Id { get; set; }

        [JsonPropertyName("relativePath")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string RelativePath { get; set; }

        [JsonPropertyName("source")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Source { get; set; }

        [JsonPropertyName("type")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Type { get; set; }
    }
}
