/*
 * Describes one bookmark entry by four string fields, each omitted on serialization when null; it
 * is the element type of Bookmarks.Member and is separate from the richer Member class.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Bookmark
{
    public class BookmarkMember
    {
        [JsonPropertyName("relativePath")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string RelativePath { get; set; }

        [JsonPropertyName("source")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Source { get; set; }

        [JsonPropertyName("identifier")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Identifier { get; set; }

        [JsonPropertyName("type")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Type { get; set; }
    }
}
