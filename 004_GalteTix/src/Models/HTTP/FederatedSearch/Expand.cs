/*
 * Carries a root physical id and an expansion iteration count for a search in context; each is
 * omitted on write while it is null.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.FederatedSearch
{
    public class Expand
    {
        [JsonPropertyName("root_physicalid")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string RootPhysicalid { get; set; }

        [JsonPropertyName("expand_iter")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? ExpandIter { get; set; }
    }
}
