/*
 * Carries the SecurityContext string placed under the 3dspace key of Login.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.FederatedSearch
{
    public class Space
    {
        [JsonPropertyName("SecurityContext")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string SecurityContext { get; set; }
    }
}
