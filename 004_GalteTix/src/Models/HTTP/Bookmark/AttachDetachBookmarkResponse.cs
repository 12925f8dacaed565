/*
 * Holds the JSON reply of a bookmark attach or detach call: a count, the returned Member objects
 * and a label object, each left out on serialization while null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Bookmark
{
    public class AttachDetachBookmarkResponse
    {
        [JsonPropertyName("totalItems")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? TotalItems { get; set; }

        [JsonPropertyName("member")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Member> Member { get; set; }

        [JsonPropertyName("nlsLabel")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public NlsLabel NlsLabel { get; set; }
    }
}
