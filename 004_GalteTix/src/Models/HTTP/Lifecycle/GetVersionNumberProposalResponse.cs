/*
 * Carries the addRequests array of a version number proposal reply; a null list is omitted when
 * serialized.
 */
using System.Text.Json.Serialization;
using System.Collections.Generic;

namespace GalteTix.Models.HTTP.Lifecycle
{
    public class GetVersionNumberProposalResponse
    {
        [JsonPropertyName("addRequests")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<AddRequest> AddRequests { get; set; }
    }
}
