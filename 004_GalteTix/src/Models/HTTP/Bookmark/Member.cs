/*
 * Models one object in a bookmark reply as flat string fields plus nested groups. Parent and Items
 * both hold an Items wrapper, whose list is again of Member, so one reply can carry a tree;
 * Bookmarks holds the lighter BookmarkMember entries instead. Every property is skipped on
 * serialization when null, so a partly filled Member writes only the keys that were set.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Bookmark
{
    public class Member
    {
        [JsonPropertyName("id")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Id { get; set; }

        [JsonPropertyName("name")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Name { get; set; }

        [JsonPropertyName("title")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Title { get; set; }

        [JsonPropertyName("description")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Description { get; set; }

        [JsonPropertyName("type")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Type { get; set; }

        /// <summary>
        /// Timestamps stay as the raw JSON strings; no date parsing happens here, so ordering or
        /// comparing them as dates requires parsing them first.
        /// </summary>
        [JsonPropertyName("modified")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Modified { get; set; }

        [JsonPropertyName("created")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Created { get; set; }

        [JsonPropertyName("revision")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Revision { get; set; }

        [JsonPropertyName("state")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string State { get; set; }

        [JsonPropertyName("owner")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Owner { get; set; }

        [JsonPropertyName("organization")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Organization { get; set; }

        [JsonPropertyName("collabspace")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Collabspace { get; set; }

        /// <summary>
        /// Parent uses the same Items shape as the children list, so a parent arrives as a list
        /// with a count rather than as a single Member.
        /// </summary>
        [JsonPropertyName("parent")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Items Parent { get; set; }

        [JsonPropertyName("items")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Items Items { get; set; }

        [JsonPropertyName("bookmarks")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Bookmarks Bookmarks { get; set; }

        [JsonPropertyName("referencedObject")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public ReferencedObject ReferencedObject { get; set; }
    }
}
