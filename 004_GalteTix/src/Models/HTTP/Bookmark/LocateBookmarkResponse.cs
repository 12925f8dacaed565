/*
 * Holds the locate reply as a nullable count and a list of Member objects, without the label
 * object the other bookmark replies carry; null values are omitted when written.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Bookmark
{
    public class LocateBookmarkResponse
    {
        [JsonPropertyName("totalItems")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? TotalItems { get; set; }

        [JsonPropertyName("member")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Member> Member { get; set; }
    }
}
