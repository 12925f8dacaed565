/*
 * Describes a drag-and-drop payload: protocol metadata plus one item. The item may carry file
 * details in the GetFileInfoResponse shape from the enclosing ECP namespace, and a nested array of
 * further items, which forms a tree. Null properties are omitted when writing.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.ECP.V1
{
    public class DragAndDropInfoResponse
    {
        [JsonPropertyName("protocol"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Protocol { get; set; }

        [JsonPropertyName("version"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Version { get; set; }

        [JsonPropertyName("guid"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Guid { get; set; }

        [JsonPropertyName("source"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Source { get; set; }

        [JsonPropertyName("item"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public DragAndDropItemContent Item { get; set; }
    }

    public class DragAndDropItemContent
    {
        /// <summary>
        /// Ids are nullable ints, so a missing one reads as null, and a number outside the int
        /// range fails to deserialize.
        /// </summary>
        [JsonPropertyName("fileId"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public int? FileId { get; set; }

        [JsonPropertyName("file"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public GetFileInfoResponse File { get; set; }

        [JsonPropertyName("id"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public int? Id { get; set; }

        [JsonPropertyName("name"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Name { get; set; }

        [JsonPropertyName("typeId"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public int? TypeId { get; set; }

        /// <summary>
        /// Each child is another item of this same type, so nesting can go to any depth. Content is
        /// null when the JSON has no content array or holds null there.
        /// </summary>
        [JsonPropertyName("content"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public DragAndDropItemContent[] Content { get; set; }
    }
}
