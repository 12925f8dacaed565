/*
 * Holds the option flags and the search-in-context expansion settings for the 3dspace source; each
 * is dropped from the JSON while null.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.FederatedSearch
{
    public class SpecificSourceParameter3Dspace
    {
        [JsonPropertyName("option")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Option Option { get; set; }

        [JsonPropertyName("search_in_context")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public SearchInContext SearchInContext { get; set; }
    }
}
