/*
 * One search hit, held as its list of Attribute entries; the list is null when the hit has no
 * attributes key.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.FederatedSearch
{
    public class Result
    {
        [JsonPropertyName("attributes")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Attribute> Attributes { get; set; }
    }
}
