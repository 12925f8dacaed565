/*
 * Shapes for a paged JSON result. The response holds a list of items, each wrapping a business
 * object with its actions, space and id, plus totals, a page count and tag values. The tag values
 * come both as a flat list and grouped under string keys. Every property is skipped on write when
 * it holds its default, which for these reference and nullable types means null, so absent fields
 * stay absent. Tag values read their "object" field through a custom converter, and the business
 * object reuses the name/value shape for both its type and its maturity.
 */
using System.Text.Json.Serialization;
using System;
using System.Collections.Generic;
using GalteTix.Converters;

namespace GalteTix.Models.App3DSpace
{
    public class Businessobj
    {
        [JsonPropertyName("name"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Name { get; set; }

        [JsonPropertyName("title"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Title { get; set; }

        [JsonPropertyName("description"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Description { get; set; }

        [JsonPropertyName("physicalid"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Physicalid { get; set; }

        [JsonPropertyName("thumbnail"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Uri Thumbnail { get; set; }

        /// <summary>
        /// Read with the same name/value object shape as Maturity, so a "type" given as a plain
        /// JSON string fails to deserialize.
        /// </summary>
        [JsonPropertyName("type"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Maturity Type { get; set; }

        [JsonPropertyName("icon"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Uri Icon { get; set; }

        [JsonPropertyName("owner"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Owner { get; set; }

        [JsonPropertyName("fullnameowner"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Fullnameowner { get; set; }

        /// <summary>
        /// Dates are kept as the raw JSON strings, and nothing here parses them.
        /// </summary>
        [JsonPropertyName("modified"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Modified { get; set; }

        [JsonPropertyName("created"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Created { get; set; }

        [JsonPropertyName("maturity"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Maturity Maturity { get; set; }

        [JsonPropertyName("version"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Version { get; set; }

        /// <summary>
        /// A plain string array is required here, whereas TagValue.Object also accepts a single
        /// string.
        /// </summary>
        [JsonPropertyName("taxonomies"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<string> Taxonomies { get; set; }
    }

    public class GetAllMembersInCollabSpaceResponse
    {
        [JsonPropertyName("items"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Item> Items { get; set; }

        /// <summary>
        /// Nullable, so an absent total reads as null and stays distinct from a real 0.
        /// </summary>
        [JsonPropertyName("contentTotal"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? ContentTotal { get; set; }

        [JsonPropertyName("nbPages"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? NbPages { get; set; }

        /// <summary>
        /// Each key maps to its own list of tag values, in the same shape as the flat TagValues
        /// list.
        /// </summary>
        [JsonPropertyName("subjectsTags"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Dictionary<string, List<TagValue>> SubjectsTags { get; set; }

        [JsonPropertyName("tagValues"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<TagValue> TagValues { get; set; }
    }

    public class Item
    {
        [JsonPropertyName("businessobj"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Businessobj Businessobj { get; set; }

        [JsonPropertyName("actions"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<string> Actions { get; set; }

        [JsonPropertyName("collabspace"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Collabspace { get; set; }

        [JsonPropertyName("id"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Id { get; set; }
    }

    public class Maturity
    {
        [JsonPropertyName("name"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Name { get; set; }

        [JsonPropertyName("value"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Value { get; set; }
    }

    public class TagValue
    {
        /// <summary>
        /// The converter turns a single string into a one-element list and an array into a list.
        /// Callers therefore see either a list or null, never a bare string.
        /// </summary>
        [JsonPropertyName("object"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonConverter(typeof(SingleValueOrArrayConverter<List<string>>))]
        public List<string> Object { get; set; }

        [JsonPropertyName("sixw"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Sixw { get; set; }

        [JsonPropertyName("field"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Field { get; set; }

        [JsonPropertyName("dispValue"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string DispValue { get; set; }

        [JsonPropertyName("type"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Type { get; set; }

        /// <summary>
        /// Nullable like the response totals, so a missing count is null rather than 0.
        /// </summary>
        [JsonPropertyName("count"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? Count { get; set; }
    }
}
