/*
 * Maps one entry from the objects list of lifecycle data: identifiers, type names, revision,
 * current state, policy and image link. Every member except usage is skipped on write when null.
 * The two flags are nullable, so an absent value stays distinct from false.
 */
using System;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class DataObject
    {
        [JsonPropertyName("physicalid")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Physicalid { get; set; }

        /// <summary>
        /// Typed as object with no ignore rule, so System.Text.Json reads whatever JSON value
        /// arrives as a JsonElement by default, and a null is still written out as "usage": null.
        /// </summary>
        [JsonPropertyName("usage")]
        public object Usage { get; set; }

        [JsonPropertyName("InterfaceList")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public InterfaceList InterfaceList { get; set; }

        [JsonPropertyName("type")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Type { get; set; }

        [JsonPropertyName("typeDisplayName")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string TypeDisplayName { get; set; }

        /// <summary>
        /// Nullable so that a JSON false is written back and only a missing value is dropped; a
        /// plain bool would be omitted whenever it is false.
        /// </summary>
        [JsonPropertyName("isSingleIRPCAssembly")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? IsSingleIrpcAssembly { get; set; }

        [JsonPropertyName("revision")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Revision { get; set; }

        [JsonPropertyName("currentStateUserName")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string CurrentStateUserName { get; set; }

        [JsonPropertyName("coretype")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Coretype { get; set; }

        [JsonPropertyName("current")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Current { get; set; }

        [JsonPropertyName("isOnceInstantiable")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? IsOnceInstantiable { get; set; }

        [JsonPropertyName("imageUrl")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string ImageUrl { get; set; }

        [JsonPropertyName("name")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Name { get; set; }

        [JsonPropertyName("policy")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Policy { get; set; }
    }
}
