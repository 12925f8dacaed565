/*
 * Describes a policy's maturity graph as a list of State entries and a list of Transition entries;
 * null lists are omitted when written.
 */
using System.Text.Json.Serialization;
using System.Collections.Generic;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class MaturityGraph
    {
        [JsonPropertyName("transitions")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Transition> Transitions { get; set; }

        [JsonPropertyName("states")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<State> States { get; set; }
    }
}
