/*
 * Status of one source from the infos block of a search reply: a status flag, names and a time
 * value, each skipped on write while null.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.FederatedSearch
{
    public class SourceClass
    {
        [JsonPropertyName("status")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Status { get; set; }

        [JsonPropertyName("name")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Name { get; set; }

        [JsonPropertyName("service")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Service { get; set; }

        /// <summary>
        /// Reads the time as either a JSON number or a numeric string such as "12"; it is written
        /// back as a number.
        /// </summary>
        [JsonPropertyName("time")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonNumberHandling(JsonNumberHandling.AllowReadingFromString)]
        public long? Time { get; set; }
    }
}
