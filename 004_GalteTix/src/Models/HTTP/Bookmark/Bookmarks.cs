/*
 * Wraps a count and a list of BookmarkMember entries; Member.Bookmarks nests it inside each
 * Member, and null fields are left out when written.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Bookmark
{
    public class Bookmarks
    {
        [JsonPropertyName("totalItems")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? TotalItems { get; set; }

        [JsonPropertyName("member")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<BookmarkMember> Member { get; set; }
    }
}
