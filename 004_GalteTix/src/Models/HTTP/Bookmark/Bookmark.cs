/*
 * JSON shapes for the bookmark models: a detailed label record, results for attaching and
 * detaching, an object reference, and a removal result. Every property is skipped when writing if
 * it holds its type's default, which for most of them is null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Bookmark
{
    public class NlsLabel
    {
        /// <summary>
        /// Every field stays a raw string, dates and revision included, so no parsing or validation
        /// happens on read.
        /// </summary>
        [JsonPropertyName("id"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Id { get; set; }

        [JsonPropertyName("name"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Name { get; set; }

        [JsonPropertyName("title"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Title { get; set; }

        [JsonPropertyName("description"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Description { get; set; }

        [JsonPropertyName("type"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Type { get; set; }

        [JsonPropertyName("modified"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Modified { get; set; }

        [JsonPropertyName("created"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Created { get; set; }

        [JsonPropertyName("revision"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Revision { get; set; }

        [JsonPropertyName("state"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string State { get; set; }

        [JsonPropertyName("owner"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Owner { get; set; }

        [JsonPropertyName("organization"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Organization { get; set; }

        [JsonPropertyName("collabspace"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Collabspace { get; set; }
    }

    public class PrivateAttachBookmarkResponse
    {
        /// <summary>
        /// Status is text here, unlike RemoveBookmarkResponse where it is an int, so the two
        /// results cannot share one type.
        /// </summary>
        [JsonPropertyName("status"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Status { get; set; }

        /// <summary>
        /// The nullable counts keep an absent field apart from a real 0, and Added is null when no
        /// array was sent.
        /// </summary>
        [JsonPropertyName("objectsAdded"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? ObjectsAdded { get; set; }

        [JsonPropertyName("objectsAlreadyPresent"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? ObjectsAlreadyPresent { get; set; }

        [JsonPropertyName("added"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<string> Added { get; set; }
    }

    public class PrivateDetachBookmarkResponse
    {
        [JsonPropertyName("status"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Status { get; set; }
    }

    /// <summary>
    /// Identifies an object by source, identifier and type, all kept as plain strings.
    /// </summary>
    public class ReferencedObject
    {
        [JsonPropertyName("source"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Source { get; set; }

        [JsonPropertyName("identifier"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Identifier { get; set; }

        [JsonPropertyName("type"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Type { get; set; }
    }

    public class RemoveBookmarkResponse
    {
        /// <summary>
        /// Status is a non-nullable int, so a missing status reads as 0. WhenWritingDefault then
        /// leaves a 0 status out when writing, which makes "absent" and "0" look the same after a
        /// round trip.
        /// </summary>
        [JsonPropertyName("status"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public int Status { get; set; }

        [JsonPropertyName("message"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Message { get; set; }
    }
}
