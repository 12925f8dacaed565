/*
 * Holds a private lifecycle call reply: a string status and key, a numeric error id with its
 * message, the version graphs, intents, per-object reports and a flat list of result entries. Any
 * member left null is dropped on write.
 */
using System.Text.Json.Serialization;
using System.Collections.Generic;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class LifeCycleResultPrivate
    {
        /// <summary>
        /// Nullable int: a missing errorID stays null, and a JSON number outside the Int32 range
        /// makes deserialization throw.
        /// </summary>
        [JsonPropertyName("errorID")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public int? ErrorID { get; set; }

        [JsonPropertyName("errorMessage")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string ErrorMessage { get; set; }

        [JsonPropertyName("graphs")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Graph> Graphs { get; set; }

        [JsonPropertyName("intents")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Intent> Intents { get; set; }

        [JsonPropertyName("key")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Key { get; set; }

        [JsonPropertyName("report")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Report> Reports { get; set; }

        /// <summary>
        /// Unlike DuplicateStructureResult, results here is a flat array of ResultEntry objects.
        /// </summary>
        [JsonPropertyName("results")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<ResultEntry> Results { get; set; }

        [JsonPropertyName("status")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Status { get; set; }
    }
}
