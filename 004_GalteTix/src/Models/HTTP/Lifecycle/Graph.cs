/*
 * Pairs one Item with the list of its versions; each is dropped on write when null.
 */
using System;
using System.Text.Json.Serialization;
using System.Collections.Generic;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class Graph
    {
        [JsonPropertyName("item")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Item Item { get; set; }

        /// <summary>
        /// A Version type declared in this namespace takes precedence over System.Version, because
        /// names from the enclosing namespace outrank using directives.
        /// </summary>
        [JsonPropertyName("versions")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Version> Versions { get; set; }
    }
}
