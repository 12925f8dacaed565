/*
 * Holds the objects and policies lists of a state graph reply, plus the
 * isConfirmationDialogEnabled flag.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class LifecycleData
    {
        [JsonPropertyName("objects")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<DataObject> Objects { get; set; }

        [JsonPropertyName("policies")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Policy> Policies { get; set; }

        /// <summary>
        /// Nullable, so an absent flag stays null and is omitted, while false is still written.
        /// </summary>
        [JsonPropertyName("isConfirmationDialogEnabled")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? IsConfirmationDialogEnabled { get; set; }
    }
}
