/*
 * Holds one nullable flag under the key with_Idx_Search; false is written, and only null is
 * skipped.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.FederatedSearch
{
    public class Option
    {
        [JsonPropertyName("with_Idx_Search")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? WithIdxSearch { get; set; }
    }
}
