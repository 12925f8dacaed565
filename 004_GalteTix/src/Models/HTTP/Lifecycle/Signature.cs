/*
 * Models the lifecycle API's transition data for System.Text.Json. A Transition names a source and
 * target state and holds the Signature list for that step. State carries one state's system name,
 * user name, colours, tooltip and display order, and Status carries a numeric code with an error
 * message. None of the types has logic; null members with WhenWritingDefault are left out when
 * written.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Lifecycle
{
    /// <summary>
    /// One signer's record on a transition. Approved, Rejected, Ignored and Signed are separate
    /// nullable flags, each written whenever it has a value, including false.
    /// </summary>
    public class Signature
    {
        [JsonPropertyName("ignored")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Ignored { get; set; }

        [JsonPropertyName("approved")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Approved { get; set; }

        [JsonPropertyName("rejected")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Rejected { get; set; }

        [JsonPropertyName("name")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Name { get; set; }

        [JsonPropertyName("signed")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Signed { get; set; }

        /// <summary>
        /// Untyped, so it reads as a JsonElement. Like Signer, it has no ignore condition, so a
        /// null value is written out explicitly under default options.
        /// </summary>
        [JsonPropertyName("comment")]
        public object Comment { get; set; }

        [JsonPropertyName("username")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Username { get; set; }

        [JsonPropertyName("signer")]
        public string Signer { get; set; }
    }

    public class State
    {
        /// <summary>
        /// A nullable long, so 0 is still written and only null is dropped.
        /// </summary>
        [JsonPropertyName("visuorder")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? Visuorder { get; set; }

        [JsonPropertyName("stateSysName")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string StateSysName { get; set; }

        [JsonPropertyName("inactiveColor")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string InactiveColor { get; set; }

        [JsonPropertyName("activeColor")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string ActiveColor { get; set; }

        [JsonPropertyName("stateUserName")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string StateUserName { get; set; }

        [JsonPropertyName("tooltip")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Tooltip { get; set; }
    }

    public class Status
    {
        /// <summary>
        /// Code and ErrorMsg are bound independently, so either one may be null after reading.
        /// </summary>
        [JsonPropertyName("code")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? Code { get; set; }

        [JsonPropertyName("errorMsg")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string ErrorMsg { get; set; }
    }

    public class Transition
    {
        [JsonPropertyName("targetState")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string TargetState { get; set; }

        [JsonPropertyName("sourceState")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string SourceState { get; set; }

        /// <summary>
        /// Null when the key is absent rather than empty, so check it before iterating.
        /// </summary>
        [JsonPropertyName("signatures")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Signature> Signatures { get; set; }
    }
}
