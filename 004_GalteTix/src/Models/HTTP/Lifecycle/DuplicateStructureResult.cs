/*
 * Holds the outcome of a structure duplication call: a status, a key, an error id and message,
 * intents, per-object error reports and nested result rows. Null members are dropped on write.
 */
using System.Text.Json.Serialization;
using System.Collections.Generic;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class DuplicateStructureResult
    {
        [JsonPropertyName("errorID")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public int? ErrorID { get; set; }

        [JsonPropertyName("errorMessage")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string ErrorMessage { get; set; }

        [JsonPropertyName("intents")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Intent> Intents { get; set; }

        [JsonPropertyName("key")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Key { get; set; }

        /// <summary>
        /// The JSON key is the singular report, though it holds a list of Report entries.
        /// </summary>
        [JsonPropertyName("report")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Report> Reports { get; set; }

        /// <summary>
        /// An array of arrays: each inner JSON array becomes one List of ResultEntry, so a flat
        /// array of objects would not bind here.
        /// </summary>
        [JsonPropertyName("results")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<List<ResultEntry>> Results { get; set; }

        [JsonPropertyName("status")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Status { get; set; }
    }
}
