/*
 * Groups a list of Member objects with its count; Member uses this type for both its parent and
 * its items, so members nest inside members as deep as the JSON goes.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Bookmark
{
    public class Items
    {
        [JsonPropertyName("member")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Member> Member { get; set; }

        [JsonPropertyName("totalItems")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? TotalItems { get; set; }
    }
}
