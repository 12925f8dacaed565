/*
 * Shapes one add request entry carried in a version number proposal reply: a copy id, a code and a
 * list of Ancestor id and semantic pairs. Unset members are left out when written.
 */
using System.Text.Json.Serialization;
using System.Collections.Generic;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class AddRequest
    {
        [JsonPropertyName("copyId")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string CopyId { get; set; }

        [JsonPropertyName("code")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Code { get; set; }

        [JsonPropertyName("ancestors")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Ancestor> Ancestors { get; set; }
    }
}
