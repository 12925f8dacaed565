/*
 * Summary block of a search reply, with the result counts, the server version, the next_start
 * paging token and a status entry for each source.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.FederatedSearch
{
    public class Infos
    {
        /// <summary>
        /// Nullable, so a missing flag stays null instead of reading as false.
        /// </summary>
        [JsonPropertyName("estimated")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Estimated { get; set; }

        [JsonPropertyName("nresults")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? Nresults { get; set; }

        [JsonPropertyName("nmatches")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? Nmatches { get; set; }

        [JsonPropertyName("nhits")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? Nhits { get; set; }

        [JsonPropertyName("version")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Version { get; set; }

        /// <summary>
        /// Kept as text, matching the type of the NextStart property on FederatedSearchQuery, so
        /// the value can be copied into a query unchanged.
        /// </summary>
        [JsonPropertyName("next_start")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string NextStart { get; set; }

        [JsonPropertyName("sources")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<SourceClass> Sources { get; set; }
    }
}
