/*
 * Carries the create-bookmark reply with the same three keys as the attach/detach and get-by-id
 * replies; TotalItems is nullable, so a missing count stays null instead of zero.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Bookmark
{
    public class CreateBookmarkResponse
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
